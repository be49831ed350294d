//语言类型 (Ch、CN 与 Cn 同为中文)
public enum LanguageType
{
    En,
    Cn,
    Ch = Cn,
    CN = Cn
}
