/*
 * Loads the base level HP from the Gk table and keeps a current HP equal to that base multiplied
 * by GameInit.GkHpBeishu once per player level. InitGk needs Player.Level loaded first, and each
 * call to UpdateCurGkHpBig applies one more factor.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
[System.Serializable]
public class GkDate
{
    public string Hp;
}
public class GkJson : SingleClass<GkJson>
{
    public BigDate GkHpBig = new BigDate();
    /// <summary>
    /// 存储当前关卡实时最大血量
    /// </summary>
    public BigDate CurGkHpBig = new BigDate();
    /// <summary>
    /// 初始话
    /// </summary>
    public void InitGk()
    {
        string date = SingleClass<ResourseMgr>.Instance.LoadJson("Gk");
        GkDate dateGk = JsonUtility.FromJson<GkDate>(date);
        GkHpBig.SetBigDate(dateGk.Hp);
        CurGkHpBig.SetBigDate(GkHpBig.bigDate);
        // Level 0 leaves the base unchanged, and level 2 gives the base × 1.5 × 1.5 = 2.25.
        for (int i = 0; i < SingleClass<Player>.Instance.Level; i++)
        {
            CurGkHpBig.Chen(SingleClass<GameInit>.Instance.GkHpBeishu);
        }
    }

    /// <summary>
    /// 计算当前关卡的血量
    /// </summary>
    public void UpdateCurGkHpBig()
    {
        CurGkHpBig.Chen(SingleClass<GameInit>.Instance.GkHpBeishu);
    }

}
