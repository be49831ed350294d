//大球颜色阶段 0-5, 贴图为 "boss-(n+1)", Red 为最后一阶
public enum ColorType
{
    purple = 0,
    Blue,
    Green,
    Yellow,
    Orange,
    Red
}
