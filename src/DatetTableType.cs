//存档表 (名字即表名)
public enum DatetTableType
{
    User,
    Recode
}
