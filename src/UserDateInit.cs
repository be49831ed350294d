/*
 * Prepares saved player data at startup. PlayerPrefsMgr storage is wiped when GameInit.IsClear is
 * set or when the User table's IsFirst lookup returns "0", and then the User and Recode tables are
 * created. Each listed PlayerPrefs key that doesn't exist yet is then seeded with a starting
 * value, while existing keys keep theirs.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class UserDateInit : SingleClass<UserDateInit>
{
    public void Init()
    {
        // While IsClear is set, this wipe happens on every start.
        if (SingleClass<GameInit>.Instance.IsClear)
        {
            SingleClass<PlayerPrefsMgr>.Instance.Clear();

        }
        // This check runs before CreateTable, so the tables are built after any wipe.
        if (SingleClass<PlayerPrefsMgr>.Instance.SelectStringValue(DatetTableType.User.ToString(), "IsFirst", 0.ToString()) == "0")
        {
            SingleClass<PlayerPrefsMgr>.Instance.Clear();
        }
        SingleClass<PlayerPrefsMgr>.Instance.CreateTable(DatetTableType.User.ToString());
        SingleClass<PlayerPrefsMgr>.Instance.CreateTable(DatetTableType.Recode.ToString());
        // Each key below is written only when missing, so stored values survive restarts.
        if (!PlayerPrefs.HasKey("TenJinDays"))
        {
            PlayerPrefs.SetInt("TenJinDays", 0);
        }
        if (!PlayerPrefs.HasKey("FirstInTime"))
        {
            // Recorded once, in UTC with a fixed pattern; anything reading it must parse the same
            // pattern.
            PlayerPrefs.SetString("FirstInTime", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        if (!PlayerPrefs.HasKey("IsCostDiam"))
        {
            PlayerPrefs.SetInt("IsCostDiam", 0);
        }
        if (!PlayerPrefs.HasKey("BuyDiamWhich"))
        {
            // Starts at -1 rather than 0, unlike the other counters and flags, so 0 stays distinct
            // from the initial value.
            PlayerPrefs.SetInt("BuyDiamWhich", -1);
        }


        if (!PlayerPrefs.HasKey("IsFirstLevel_11"))
        {
            PlayerPrefs.SetInt("IsFirstLevel_11", 0);
        }
        if (!PlayerPrefs.HasKey("IsFirstLevel_15"))
        {
            PlayerPrefs.SetInt("IsFirstLevel_15", 0);
        }
        if (!PlayerPrefs.HasKey("IsControlFirstHuaiKuai"))
        {
            PlayerPrefs.SetInt("IsControlFirstHuaiKuai", 0);
        }
        if (!PlayerPrefs.HasKey("IsClickFirstQiangHua"))
        {
            PlayerPrefs.SetInt("IsClickFirstQiangHua", 0);
        }

        if (!PlayerPrefs.HasKey("RelifeChanelTimes"))
        {
            PlayerPrefs.SetInt("RelifeChanelTimes", 0);
        }
        if (!PlayerPrefs.HasKey("PayTimes"))
        {
            PlayerPrefs.SetInt("PayTimes", 0);
        }

        if (!PlayerPrefs.HasKey("InterstitialAdsTimes"))
        {
            PlayerPrefs.SetInt("InterstitialAdsTimes", 0);
        }
        if (!PlayerPrefs.HasKey("VideoAdsTimes"))
        {
            PlayerPrefs.SetInt("VideoAdsTimes", 0);
        }
        if (!PlayerPrefs.HasKey("IsClickedBigBall"))
        {
            PlayerPrefs.SetInt("IsClickedBigBall", 0);
        }
        

    }
}
