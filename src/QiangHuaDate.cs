/*
 * JsonUtility targets for a list of buy entries, each with cost, reward and time fields.
 */
using System;

[Serializable]
public class TheQiangHuaDate
{
    public int Id;
    public string Name;
    public int BuyType;
    public int BuyNeed;
    public int GiveType;
    public float GiveVale;
    public int Time;
}

[Serializable]
public class QiangHuaDate
{
    public TheQiangHuaDate[] TheQiangHuaDates;
}
