/*
 * Loads the Shop JSON through ResourseMgr and parses it with JsonUtility into shopDate, which
 * stays null until InitShopJson runs. The JSON keys must match the TheShopDates and TheShopDate
 * field names.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class ShopJson : SingleClass<ShopJson>
{
    public ShopDate shopDate;
    public void InitShopJson()
    {
        string json = SingleClass<ResourseMgr>.Instance.LoadJson("Shop");
        shopDate = JsonUtility.FromJson<ShopDate>(json);
    }
}

[Serializable]
public class TheShopDate
{
    public int Id;
    public string Name;
    public int BuyType;
    public float BuyNeed;
    public int GiveType;
    public float GiveVale;
    public int Time;
}

[Serializable]
public class ShopDate
{
    public TheShopDate[] TheShopDates;
}
