//语言类型
public enum LanguageType
{
    En,
    Cn
}
