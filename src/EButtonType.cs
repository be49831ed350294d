//底部按钮 (顺序同 Analytics 的 MainUI 按钮)
public static class EButtonType
{
    public const int EButtonBall = 0;
    public const int EButtonHuaKuai = 1;
    public const int EButtonQiangHua = 2;
    public const int EButtonShop = 3;
    public const int EButtonSet = 4;
}
