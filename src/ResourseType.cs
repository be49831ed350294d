//资源类型 (Resources 下的文件夹)
public enum ResourseType
{
    BigBall,
    SmallBall,
    TeShu,
    Effects,
    Json
}
