//超级球 (SuperBallLevel 的下标)
public enum EWhichBall
{
    EWhichBallPhyAtk = 0
}
