/*
 * Loads the QiangHua table into qiangHuaDate. Player.ChangeZYQTime reads entries 0, 2 and 3, so
 * InitQiangHuaJson must run before it.
 */
using UnityEngine;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class QiangHuaJson : SingleClass<QiangHuaJson>
{
    public QiangHuaDate qiangHuaDate;
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitQiangHuaJson()
    {
        string date = SingleClass<ResourseMgr>.Instance.LoadJson("QiangHua");
        qiangHuaDate = JsonUtility.FromJson<QiangHuaDate>(date);
    }
}
