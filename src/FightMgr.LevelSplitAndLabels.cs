/*
 * Runs the level loop of the fight screen. CheckOver notices when every big ball is gone, raises
 * the player's level, fires the level-based tutorials, ad timers and analytics, saves the level,
 * and then hands off to deletCreateBigBall to spawn the next level. FenLie and ContinueFenLie
 * split big balls into smaller generations. CreateSmallBall and CreateBrother build small balls,
 * and CreateBrother reuses brothers parked in BrotherSmallBallObjList. IsCheckOver is shared
 * between CheckOver and deletCreateBigBall so that one level-up happens per cleared level. The
 * remaining methods refresh labels, sliders, bottom panels and a repeating reminder timer, with
 * GoldToShowText formatting every BigDate value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using MyFramework;
using CodeStage.AntiCheat.Storage;
public partial class FightMgr : MonoBehaviour
{
    /// <summary>
    /// Waits half a second before looking at the balls, then decides whether the level is cleared.
    /// IsCheckOver is the gate: it is cleared as soon as a level-up starts, and only
    /// deletCreateBigBall sets it again after the next level spawns, so overlapping CheckOver calls
    /// cannot raise the level twice. If BigBallList still has entries, the else branch scans the
    /// scene instead and runs the same level-up sequence when no active big ball remains, so an
    /// edit to one sequence belongs in the other too.
    /// </summary>
    public IEnumerator CheckOver()
    {
        yield return new WaitForSeconds(0.5f);
        // After RemoveAt the next element shifts into slot i, so i-- rechecks that slot. For
        // example, with [null, B], index 0 is removed, i becomes -1 and then 0, and B is still
        // examined.
        for (int i = 0; i < BigBallList.Count; i++)
        {
            if (BigBallList[i] == null || !BigBallList[i].activeSelf)
            {
                BigBallList.RemoveAt(i);
                i--;
            }
        }
        if (BigBallList.Count == 0 && IsCheckOver == true)
        {
            // This is cleared before any other step, so a CheckOver that resumes during the steps
            // below sees false and skips the level-up.
            IsCheckOver = false;
            // Zeroing GkHp first matters: ChangeBottomTextHpValueUi sees zero HP at a level above
            // 0 and starts the experience-slider fill through GoMiaoShaExpSlider.
            GkHp.SetBigDate(0);
            ChangeBottomTextHpValueUi();
            // Every level check below reads the new level, not the one just cleared.
            SingleClass<Player>.Instance.Level = SingleClass<Player>.Instance.Level + 1;
            // PlayerPrefs.GetInt returns 0 for a missing key, so this hint shows until something
            // stores a nonzero IsClickFirstQiangHua.
            if (SingleClass<Player>.Instance.Level == 7 && SingleClass<Player>.Instance.RelifeTimes == -1)
            {
                if (PlayerPrefs.GetInt("IsClickFirstQiangHua") == 0)
                {
                    ShowSevenLevelTeacher();
                    ShowQiangHuaScroll();
                }

            }
         
            // From level 40 on, with no relife, a PhyAtk super-ball level of 0 and the ball panel
            // closed, both tap hints are turned on. The activeSelf checks only skip redundant
            // activation.
            if (SingleClass<Player>.Instance.Level > 39 && SingleClass<Player>.Instance.RelifeTimes == -1 && SingleClass<Player>.Instance.SuperBallLevel[(int)EWhichBall.EWhichBallPhyAtk] == 0 && !PanelBallScroll.activeSelf)
            {
                if (!taphere3.activeSelf)
                {
                    taphere3.SetActive(true);
                }

                if (!taphere15.activeSelf)
                {
                    taphere15.SetActive(true);
                }
            }
            // With RelifeTimes -1 the in-ads timer starts at level 14. Otherwise it starts at two
            // thirds of that relife's SuperBallUnlockLevel, using integer math with the multiply
            // done first.
            if (SingleClass<Player>.Instance.RelifeTimes == -1)
            {
                if (SingleClass<Player>.Instance.Level == 14)
                {
                    GoShowInAdsBallJSQ();
                    GoThreeSecondJSQ();

                }
            }
            else
            {
                // Example: an unlock level of 31 gives 62 / 3 = 20, so the timers start on
                // reaching level 20. The same value is used by the second timer below, so on that
                // path both ad timers and two GoThreeSecondJSQ calls happen on the same level.
                if (SingleClass<Player>.Instance.Level ==SingleClass<GameInit>.Instance.SuperBallUnlockLevel[SingleClass<Player>.Instance.RelifeTimes]*2/3)
                {

                    GoShowInAdsBallJSQ();
                    GoThreeSecondJSQ();
                }
            }

            // On the no-relife path this second ad timer starts one level after the first, at
            // level 15.
            if (SingleClass<Player>.Instance.RelifeTimes == -1)
            {
                if (SingleClass<Player>.Instance.Level == 15)
                {
                    GoShowAdsBallJSQ();
                    GoThreeSecondJSQ();

                }
            }
            else
            {
                if (SingleClass<Player>.Instance.Level == SingleClass<GameInit>.Instance.SuperBallUnlockLevel[SingleClass<Player>.Instance.RelifeTimes]*2/3)
                {

                    GoShowAdsBallJSQ();
                    GoThreeSecondJSQ();
                }
            }

            if (SingleClass<Player>.Instance.Level == 10)
            {
                ShowNewTeacher(7, 0);

            }

            if (SingleClass<Player>.Instance.Level == 20)
            {
                ShowNewTeacher(10, 0);

            }

            // This event is sent on every level-up. The event after it is sent only while
            // GameInit.IsFirstTure is set.
            MonoSingleton<Analytics>.Instance().SendEvent(1, 6);
            if (SingleClass<GameInit>.Instance.IsFirstTure)
            {
                MonoSingleton<Analytics>.Instance().SendEvent(1, 8);
            }

            // A one-time event. The flag is written only when analytics is on, so reaching level
            // 11 with analytics off leaves the flag unset, and a later arrival at level 11 can
            // still send it.
            if (SingleClass<Player>.Instance.Level ==11)
            {
                if (SingleClass<GameInit>.Instance.IsOpenAnalytics == true)
                {
                    if (PlayerPrefs.GetInt("IsFirstLevel_11") == 0)
                    {
                        PlayerPrefs.SetInt("IsFirstLevel_11", 1);
                        MonoSingleton<Analytics>.Instance().SendEvent(1, 2);
                    }
                }
            }

            if (SingleClass<Player>.Instance.Level == 15)
            {
                if (SingleClass<GameInit>.Instance.IsOpenAnalytics == true)
                {
                    if (PlayerPrefs.GetInt("IsFirstLevel_15") == 0)
                    {
                        PlayerPrefs.SetInt("IsFirstLevel_15", 1);
                        MonoSingleton<Analytics>.Instance().SendEvent(1, 3);
                    }
                }
            }
            SingleClass<GkJson>.Instance.UpdateCurGkHpBig();
            // The tap hint taphere2 is shown only while the player's IsFirst is 0 and the tutorial
            // sits at step 2.
            if (SingleClass<Player>.Instance.IsFirst == 0)
            {

                if (teachStep == 2)
                {
                    taphere2.SetActive(true);
                }

            }

            // The new level is saved as a string under "Level" in the User table before the next
            // level's balls are scheduled.
            int whichlevel = SingleClass<Player>.Instance.Level;
            SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Level", "0", whichlevel.ToString());
            StartCoroutine(deletCreateBigBall(whichlevel));
            ShowHuaKuai();
        }
        else
        {
            bool isCanShow = true;
            if (IsCheckOver)
            {
                // GetComponentsInChildren puts BigBallParent's own Transform at index 0, so the
                // loop starts at 1. Any active child whose name contains "BigBall" blocks the
                // level-up.
                Transform[] tfs = BigBallParent.GetComponentsInChildren<Transform>();
                for (int i = 1; i < tfs.Length; i++)
                {
                    if (tfs[i].gameObject.name.Contains("BigBall") && tfs[i].gameObject.activeSelf)
                    {
                        isCanShow = false;
                        break;
                    }
                }
                // Same level-up sequence as the branch above. It runs when the list still held
                // entries but none of them exist as active objects under BigBallParent.
                if (isCanShow)
                {
                    IsCheckOver = false;
                    GkHp.SetBigDate(0);
                    ChangeBottomTextHpValueUi();
                    SingleClass<Player>.Instance.Level = SingleClass<Player>.Instance.Level + 1;
                    if (SingleClass<Player>.Instance.Level == 7 && SingleClass<Player>.Instance.RelifeTimes == -1)
                    {
                        if (PlayerPrefs.GetInt("IsClickFirstQiangHua") == 0)
                        {
                            ShowSevenLevelTeacher();
                            ShowQiangHuaScroll();
                        }

                    }
                    if (SingleClass<Player>.Instance.Level > 39 && SingleClass<Player>.Instance.RelifeTimes == -1 && SingleClass<Player>.Instance.SuperBallLevel[(int)EWhichBall.EWhichBallPhyAtk] == 0 && !PanelBallScroll.activeSelf)
                    {
                        if (!taphere3.activeSelf)
                        {
                            taphere3.SetActive(true);
                        }

                        if (!taphere15.activeSelf)
                        {
                            taphere15.SetActive(true);
                        }
                    }
                    if (SingleClass<Player>.Instance.RelifeTimes == -1)
                    {
                        if (SingleClass<Player>.Instance.Level == 14)
                        {
                            GoShowInAdsBallJSQ();
                            GoThreeSecondJSQ();

                        }
                    }
                    else
                    {
                        if (SingleClass<Player>.Instance.Level ==SingleClass<GameInit>.Instance.SuperBallUnlockLevel[SingleClass<Player>.Instance.RelifeTimes]*2/3)
                        {

                            GoShowInAdsBallJSQ();
                            GoThreeSecondJSQ();
                        }
                    }


                    if (SingleClass<Player>.Instance.RelifeTimes == -1)
                    {
                        if (SingleClass<Player>.Instance.Level == 15)
                        {
                            GoShowAdsBallJSQ();
                            GoThreeSecondJSQ();

                        }
                    }
                    else
                    {
                        if (SingleClass<Player>.Instance.Level == SingleClass<GameInit>.Instance.SuperBallUnlockLevel[SingleClass<Player>.Instance.RelifeTimes]*2/3)
                        {

                            GoShowAdsBallJSQ();
                            GoThreeSecondJSQ();
                        }
                    }
                    if (SingleClass<Player>.Instance.Level == 10)
                    {
                        ShowNewTeacher(7, 0);

                    }
                    if (SingleClass<Player>.Instance.Level == 20)
                    {
                        ShowNewTeacher(10, 0);

                    }
                    MonoSingleton<Analytics>.Instance().SendEvent(1, 6);
                    if (SingleClass<GameInit>.Instance.IsFirstTure)
                    {
                        MonoSingleton<Analytics>.Instance().SendEvent(1, 8);
                    }


                    if (SingleClass<Player>.Instance.Level == 11)
                    {
                        if (SingleClass<GameInit>.Instance.IsOpenAnalytics == true)
                        {
                            if (PlayerPrefs.GetInt("IsFirstLevel_11") == 0)
                            {
                                PlayerPrefs.SetInt("IsFirstLevel_11", 1);
                                MonoSingleton<Analytics>.Instance().SendEvent(1, 2);
                            }
                        }
                    }

                    if (SingleClass<Player>.Instance.Level == 15)
                    {
                        if (SingleClass<GameInit>.Instance.IsOpenAnalytics == true)
                        {
                            if (PlayerPrefs.GetInt("IsFirstLevel_15") == 0)
                            {
                                PlayerPrefs.SetInt("IsFirstLevel_15", 1);
                                MonoSingleton<Analytics>.Instance().SendEvent(1, 3);
                            }
                        }
                    }
                    SingleClass<GkJson>.Instance.UpdateCurGkHpBig();

                    if (SingleClass<Player>.Instance.IsFirst == 0)
                    {

                        if (teachStep == 2)
                        {
                            taphere2.SetActive(true);
                        }

                    }

                    int whichlevel = SingleClass<Player>.Instance.Level;
                    SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Level", "0", whichlevel.ToString());

                    StartCoroutine(deletCreateBigBall(whichlevel));
                    ShowHuaKuai();
                }
            }
        }
    }

    /// <summary>
    /// Each call adds one step to the experience slider. Slider.value is clamped to its max, so
    /// extra ticks after the slider is full have no visible effect.
    /// </summary>
    private void ChangeExpSliderBecauseMiaoSha()
    {
        TopSliderJinYan.GetComponent<Slider>().value = TopSliderJinYan.GetComponent<Slider>().value + ChangeExpSliderBecauseMiaoShaPer;
    }
    /// <summary>
    /// The step is the remaining distance split into 65 parts. For example, from 0.35 the step is
    /// 0.65 / 65 = 0.01, so the slider is full after 65 ticks, about 1.95 s at 0.03 s per tick. The
    /// repetition runs until deletCreateBigBall cancels it.
    /// </summary>
    public void GoMiaoShaExpSlider()
    {
        ChangeExpSliderBecauseMiaoShaPer = (1 - TopSliderJinYan.GetComponent<Slider>().value) / 65;
        InvokeRepeating("ChangeExpSliderBecauseMiaoSha", 0f, 0.03f);
    }
    /// <summary>
    /// Levels 2 to 5 turn IsTeacher on, and this method never turns it off; ShowTeacher reads the
    /// flag. The fill is cancelled before the 0.1 s wait, so no late tick undoes the reset of the
    /// slider to 0 at the end. IsCheckOver is re-armed only after GoCreateBigBall has run.
    /// </summary>
    private IEnumerator deletCreateBigBall(int level)
    {
        if (level > 1 && level < 6)
        {
            IsTeacher = true;
        }

        CancelInvoke("ChangeExpSliderBecauseMiaoSha");
        yield return new WaitForSeconds(0.1f);
        GoCreateBigBall(level);
        IsCheckOver = true;
        ChangeLevelUi();
        TopSliderJinYan.GetComponent<Slider>().value = 0;
    }

    /// <summary>
    /// The child generation is the parent's WhichFenLie + 1. A parent at generation 4 still splits
    /// (into 5), while a parent at 5 gives 6 and the method does nothing, not even BigBallDead.
    /// </summary>
    public void FenLie(GameObject whichBigBall, int type = 0)
    {
        if (whichBigBall == null)
        {
            return;
        }

        int fenLieShu = whichBigBall.GetComponent<BigBallMgr>().bigBall.WhichFenLie + 1;
        GameObject childBallObj = null;
        if (fenLieShu < 6)
        {

            Vector2 pos = whichBigBall.transform.position;

            BigDate leftBigBallHp = new BigDate();
            // Children are built from the parent's ColorHps[5] value. The halved copy is used only
            // to pick how many children to make.
            leftBigBallHp.SetBigDate(whichBigBall.GetComponent<BigBallMgr>().bigBall.ColorHps[5].bigDate);

            BigDate curBigDateHp = new BigDate();
            curBigDateHp.SetBigDate(leftBigBallHp.bigDate);
            curBigDateHp.Chen(0.5f);
            int countNum = 2;
            // When halving the HP gives zero, only one child is created instead of two.
            if (curBigDateHp.IsZero())
            {
                countNum = 1;
            }

            for (int i = 0; i < countNum; i++)
            {
                childBallObj = CreateBigBall(leftBigBallHp, 1, fenLieShu, i, pos, type);
                // Type 1 starts a chain: every child schedules its own ContinueFenLie, so
                // splitting repeats down to the last generation.
                if (type == 1)
                {
                    if (childBallObj)
                    {
                        StartCoroutine(ContinueFenLie(childBallObj));
                    }

                }
            }
            // The parent is removed only after its children exist, using the position read before
            // the loop.
            BigBallDead(whichBigBall);
        }
    }

    /// <summary>
    /// Waits a random 0.2 to 0.6 s so the children of one split do not all act on the same frame.
    /// It then acts only if the child still exists and is still in BigBallList.
    /// </summary>
    private IEnumerator ContinueFenLie(GameObject whichBigBall)
    {
        yield return new WaitForSeconds(Random.Range(0.2f, 0.6f));

        if (null == whichBigBall || !BigBallList.Contains(whichBigBall))
        {
            StopCoroutine("ContinueFenLie");
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            // A child past generation 4 cannot split again (FenLie would compute 6), so it
            // explodes through BaoZha. Otherwise it splits with type 1, which keeps the chain
            // going.
            if (!BigBallList.Contains(whichBigBall) || whichBigBall.GetComponent<BigBallMgr>().bigBall.WhichFenLie > 4)
            {
                whichBigBall.GetComponent<BigBallMgr>().BaoZha();
            }

            else
            {
                FenLie(whichBigBall, 1);
            }
        }
    }
    /// <summary>
    /// After 1.2 s the explosion object is deactivated and added to baoZhangObjList instead of
    /// being destroyed.
    /// </summary>
    private IEnumerator DestroyBaoZha(GameObject baozhaObj)
    {
        yield return new WaitForSeconds(1.2f);
        baozhaObj.SetActive(false);
        baoZhangObjList.Add(baozhaObj);
    }
    public IEnumerator DestroyMiaoSha(GameObject MiaoShaObj)
    {
        yield return new WaitForSeconds(0.3f);
        Destroy(MiaoShaObj);
    }
    /// <summary>
    /// The prefab name is a prefix plus the ball number: type 0 gives "SmallBall3" and type 1 gives
    /// "SuperSmallBall3". Any other type leaves the prefix empty, so the name is just "3".
    /// </summary>
    private void CreateSmallBall(int whichSmallBall, int type)
    {
        string PreName = string.Empty;
        if (type == 0)
        {
            PreName = "SmallBall";
        }
        else if (type == 1)
        {
            PreName = "SuperSmallBall";
        }
        string smallBallName = PreName + whichSmallBall.ToString();
        GameObject smallBallObj = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.SmallBall, smallBallName, string.Empty);
        smallBallObj.layer = 9;
        smallBallObj.tag = "SmallBall";
        SmallBall theSmallBall = new SmallBall();
        theSmallBall.InitSmallBall(whichSmallBall);
        smallBallObj.transform.parent = SmallBallParent;
        smallBallObj.transform.localPosition = Vector3.zero;
        // Type 0 marks a main ball, while CreateBrother marks copies with Type 1. Init is called
        // last, after smallBall, Type, Typetype and fightMgr are set.
        smallBallObj.AddComponent<SmallBallMgr>().smallBall = theSmallBall;
        smallBallObj.GetComponent<SmallBallMgr>().Type = 0;
        smallBallObj.GetComponent<SmallBallMgr>().InitBuffGameObj();
        smallBallObj.GetComponent<SmallBallMgr>().Typetype = type;
        smallBallObj.GetComponent<SmallBallMgr>().fightMgr = this;
        smallBallObj.GetComponent<SmallBallMgr>().Init();
        SmallBallList.Add(smallBallObj);
    }

    /// <summary>
    /// Keeps active brothers near a cap of 20. A super source (Typetype 1) may push out one normal
    /// brother to make room. New brothers are then spawned one per frame, BrotherNums of them. The
    /// cap is checked once before the loop, so 20 brothers with BrotherNums 3 ends at 23.
    /// </summary>
    public IEnumerator CreateBrother(GameObject benTiSmallBall)
    {
        if (BroTherSmallBallList.Count > 20)
        {
            if (benTiSmallBall.GetComponent<SmallBallMgr>().Typetype == 1)
            {
                for (int i = 0; i < BroTherSmallBallList.Count; i++)
                {
                    // Only a normal brother is recycled: it is hidden, its collider is re-enabled,
                    // and it moves from the active list to the pool. The break stops the loop
                    // right after the Remove, so the removal does not disturb the loop index.
                    if (BroTherSmallBallList[i].GetComponent<SmallBallMgr>().Type == 1 && BroTherSmallBallList[i].GetComponent<SmallBallMgr>().Typetype == 0)
                    {
                        BroTherSmallBallList[i].SetActive(false);
                        BroTherSmallBallList[i].GetComponent<CircleCollider2D>().enabled = true;
                        BrotherSmallBallObjList.Add(BroTherSmallBallList[i]);
                        BroTherSmallBallList.Remove(BroTherSmallBallList[i]);
                        break;
                    }
                }
            }
        }
        if (BroTherSmallBallList.Count <= 20)
        {
            // The prefab choice comes from the source ball's SmallBall data Type, not from its
            // manager's Type.
            int type = benTiSmallBall.GetComponent<SmallBallMgr>().smallBall.Type;
            int whichSmallBall = benTiSmallBall.GetComponent<SmallBallMgr>().smallBall.number;
            for (int i = 0; i < SingleClass<GameInit>.Instance.BrotherNums; i++)
            {
                yield return new WaitForEndOfFrame();
                string PreName = string.Empty;
                if (type == 0)
                {
                    PreName = "SmallBall";
                }
                else if (type == 1)
                {
                    PreName = "SuperSmallBall";
                }
                string smallBallName = PreName + whichSmallBall.ToString();
                GameObject smallBallObj = null;
                // Looks in the pool for an inactive object whose name exactly equals the prefab
                // name. A matching object is taken out of the pool so it cannot be handed out
                // twice.
                if (BrotherSmallBallObjList.Count > 0)
                {

                    for (int j = 0; j < BrotherSmallBallObjList.Count; j++)
                    {
                        if (BrotherSmallBallObjList[j] == null)
                        {
                            BrotherSmallBallObjList.Remove(smallBallObj);
                            j--;
                        }
                        else
                        {
                            if (BrotherSmallBallObjList[j].name == smallBallName && !BrotherSmallBallObjList[j].activeSelf)
                            {
                                smallBallObj = BrotherSmallBallObjList[j];
                                BrotherSmallBallObjList.Remove(smallBallObj);
                                break;
                            }
                        }
                    }
                }
                // A freshly loaded ball stays inactive until it is fully set up further down. A
                // reused ball has its collider turned off and its position reset.
                if (smallBallObj == null)
                {
                    smallBallObj = SingleClass<ResourseMgr>.Instance.LoadResource(ResourseType.SmallBall, smallBallName, string.Empty);

                    smallBallObj.SetActive(false);
                    smallBallObj.transform.parent = SmallBallParent;
                }
                else
                {
                    smallBallObj.GetComponent<CircleCollider2D>().enabled = false;

                    smallBallObj.transform.localPosition = Vector2.zero;


                }
                // Once more than 10 brothers exist, normal-type brothers are created without their
                // "tail" child. This method never switches the tail back on for a reused object.
                if (BroTherSmallBallList.Count > 10)
                {
                    if (type == 0)
                    {
                        smallBallObj.transform.Find("tail").gameObject.SetActive(false);
                    }
                }
                // Each brother appears 1.2 units above the source ball's local position.
                smallBallObj.transform.localPosition = new Vector3(benTiSmallBall.transform.localPosition.x, benTiSmallBall.transform.localPosition.y + 1.2f, benTiSmallBall.transform.localPosition.z);
                smallBallObj.layer = 9;
                smallBallObj.tag = "SmallBall";
                SmallBall theSmallBall = new SmallBall();
                int brotherType = benTiSmallBall.GetComponent<SmallBallMgr>().Type;
                // The brother's data is copied from the source ball, together with the source
                // manager's Type.
                theSmallBall.InitSmallBall(benTiSmallBall.GetComponent<SmallBallMgr>().smallBall, brotherType);
                // A brother recycled for a super ball still has its manager; it is reused.
                if (smallBallObj.GetComponent<SmallBallMgr>() == null)
                {
                    smallBallObj.AddComponent<SmallBallMgr>();
                }
                // Type 1 marks a brother and whichBrother records its index in this batch. The
                // object is listed and activated before Init runs.
                smallBallObj.GetComponent<SmallBallMgr>().smallBall = theSmallBall;
                smallBallObj.GetComponent<SmallBallMgr>().Type = 1;
                smallBallObj.GetComponent<SmallBallMgr>().whichBrother = i;
                smallBallObj.GetComponent<SmallBallMgr>().fightMgr = this;
                smallBallObj.GetComponent<SmallBallMgr>().InitBuffGameObj();

                BroTherSmallBallList.Add(smallBallObj);
                smallBallObj.SetActive(true);
                smallBallObj.GetComponent<SmallBallMgr>().Init();
            }
        }
    }


    /// <summary>
    /// The hint is controlled only on the first run (RelifeTimes -1) at levels up to 5. IsTeacher
    /// decides whether the hint under ButtonGold is shown or hidden. The Chinese hint is used for
    /// Cn, and the English one for every other language.
    /// </summary>
    private void ShowTeacher()
    {
        if (SingleClass<Player>.Instance.RelifeTimes > -1)
        {
            return;
        }
        else
        {
            if (SingleClass<Player>.Instance.RelifeTimes == -1)
            {
                if (SingleClass<Player>.Instance.Level >5)
                {
                    return;
                }
                else
                {
                    if (IsTeacher)
                    {
                        GameObject teacher = null;
                        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.Cn)
                        {
                            teacher = ButtonGold.transform.Find("teachercn").gameObject;
                        }
                        else
                        {
                            teacher = ButtonGold.transform.Find("teacheren").gameObject;
                        }

                        if (teacher != null)
                        {
                            teacher.SetActive(true);
                        }
                    }
                    else
                    {
                        GameObject teacher = null;
                        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.Cn)
                        {
                            teacher = ButtonGold.transform.Find("teachercn").gameObject;
                        }
                        else
                        {
                            teacher = ButtonGold.transform.Find("teacheren").gameObject;
                        }
                        if (teacher != null)
                        {
                            teacher.SetActive(false);
                        }
                    }
                }
            }
            
        }

       
    }

    /// <summary>
    /// Zero-ness is read before adding, so ChangeNoCollectButtonState runs only when the stored
    /// gold goes from empty to non-empty. For example, adding 50 to 0 calls it, and the next
    /// addition does not.
    /// </summary>
    public void AddNoCollectGold(BigDate gold)
    {
        bool isZero = SingleClass<Player>.Instance.NoCollectGold.IsZero();
        SingleClass<Player>.Instance.NoCollectGold.Add(gold.bigDate);
        if (isZero)
        {
            ChangeNoCollectButtonState();
        }
        ShowTeacher();
        ChangeNoCollectUi();
        ChangeSliderUi();

    }

    private void ChangeLevelUi()
    {
        TopTextLvValue.GetComponent<Text>().text = SingleClass<Player>.Instance.Level.ToString();
    }
    private void ChangeNoCollectUi()
    {
        // The uncollected amount uses the yellow colour wrapper and the Cun wrapper.
        ButtonGold.transform.Find("Text").GetComponent<Text>().text = GoldToShowText(SingleClass<Player>.Instance.NoCollectGold, 1, true);
      
    }

    public void ChangeTopGoldUi()
    {
        // The top label uses white plus the Cun wrapper, while the bottom label is plain text. The
        // three scroll panels are refreshed after every gold change.
        TopTextGoldValue.GetComponent<Text>().text = GoldToShowText(SingleClass<Player>.Instance.Gold, 0, true);
        BottomTextGoldValue.GetComponent<Text>().text = GoldToShowText(SingleClass<Player>.Instance.Gold, -1, false);
       
        ShowBallScroll();
        ShowHuaKuaiScroll();
        ShowQiangHuaScroll();
    }

    public void ChangeBottomTextHpValueUi()
    {
        BottomTextHpValue.GetComponent<Text>().text = GoldToShowText(GkHp, -1, false);
        // This is how CheckOver's zeroed GkHp starts the slider fill. At level 0 the fill never
        // starts.
        if (GkHp.IsZero() && SingleClass<Player>.Instance.Level > 0)
        {
            GoMiaoShaExpSlider();
        }
    }
    /// <summary>
    /// Damage dealt is BuBianGkHp minus GkHp. The first index i whose Exp entry makes ChaZhi return
    /// -1 sets the slider to 0.02 * i, so i = 10 gives 0.2. If no index matches, the slider is left
    /// as it was.
    /// </summary>
    public void ChangeSliderUi()
    {
        BigDate jianHpObj = new BigDate();
        jianHpObj.SetBigDate(BuBianGkHp.bigDate);
        jianHpObj.Jian(GkHp.bigDate);
        for (int i = 0; i < Exp.Length; i++)
        {
            if (jianHpObj.ChaZhi(Exp[i].bigDate) == -1)
            {
                TopSliderJinYan.GetComponent<Slider>().value = 0.02f * i;
               
                break;
            }
        }
    }

    public void ChangeBottomDpsValueUi()
    {
        shownDps.SetBigDate(SingleClass<Player>.Instance.Dps.bigDate);
        // The multiplier is applied only when it is positive, so a multiplier of 0 does not
        // display zero DPS. shownDps is a reused field, reset from Dps on each call.
        if (SingleClass<Player>.Instance.AllBeishu > 0)
        {
            shownDps.Chen((int)SingleClass<Player>.Instance.AllBeishu);
        }
        BottomTextDpsValue.GetComponent<Text>().text = GoldToShowText(shownDps, -1, false);
    }

    public void ChangeSetMusicButton(int type)
    {

        // The sound row is the first child of the settings scroll content.
        Transform theButton = PanelSetScroll.transform.Find("ScrollView").GetComponent<ScrollRect>().content.GetChild(0);

        string buttonTxt = string.Empty;
        string showText = string.Empty;
        // Type 0 shows the "Turn On" label with Image1, and type 1 shows "Turn Off" with Image.
        // Languages other than En keep the Chinese text. Any other type leaves the icons untouched
        // and writes empty strings to both labels.
        if (type == 0)
        {
            buttonTxt = "开启";
            showText = "声音";
            if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
            {
                buttonTxt = "Turn On";
                showText = "Sound";
            }
            theButton.Find("Image").gameObject.SetActive(false);
            theButton.Find("Image1").gameObject.SetActive(true);
            
        }
        else if (type == 1)
        {
            buttonTxt = "关闭";
            showText = "声音";
            if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
            {
                buttonTxt = "Turn Off";
                showText = "Sound";
            }
            theButton.Find("Image").gameObject.SetActive(true);
            theButton.Find("Image1").gameObject.SetActive(false);
            
        }
        theButton.Find("ButtonUpLevel").Find("TextGold").GetComponent<Text>().text = buttonTxt;
        theButton.Find("TextBallName").GetComponent<Text>().text = showText;
    }
    public string GoldToShowText(BigDate gold, int Colortype = -1, bool IsCun = false)  //Colortype  -1:不用改变颜色 0:白色 1:黄色
    {
        string textString = "0";
        string colorStr = string.Empty;
        string colorEnd = string.Empty;
        string cunStr = string.Empty;
        string cunEndStr = string.Empty;
        if (IsCun)
        {
            cunStr = Cun;
            cunEndStr = CunEnd;
        }
        if (Colortype == 0)
        {
            colorStr = ColortypeWhite;
            colorEnd = ColorEnd;
        }
        else if (Colortype == 1)
        {
            colorStr = ColortypeYellow;
            colorEnd = ColorEnd;
        }
        // Units are read in danWei order, index 0 first, and only the first unit with a positive
        // value is shown before the break. The last unit prints as a bare integer with no unit
        // name. If every unit is zero, the result stays "0".
        for (int i = 0; i < gold.bigDate.Count; i++)
        {
            string danWeiTemp = SingleClass<GameInit>.Instance.danWei[i];
            int danTemp = gold.bigDate[danWeiTemp];

            if (danTemp > 0)
            {
                string textShouWei = string.Empty;
                if (i == gold.bigDate.Count - 1)
                {
                    textShouWei = danTemp.ToString();
                    textString = textShouWei;
                }
                else
                {
                    textShouWei = danTemp.ToString();
                    int xiaoShuWei = gold.bigDate[SingleClass<GameInit>.Instance.danWei[i + 1]];

                    if (textShouWei.Length < 1)
                    {
                        textString = textShouWei + colorStr + cunStr + danWeiTemp + cunEndStr + colorEnd;
                    }
                    else
                    {

                        // Shows about three significant digits. The next unit is zero-padded to
                        // three digits and cut to fit. For example, 12 and 345 give "12.3" plus
                        // the unit, 1 and 5 give "1.00" plus the unit, and 123 shows no decimals.
                        int diffLenth = 3 - textShouWei.Length;
                        string textXiaoShuWei = xiaoShuWei.ToString();
                        if (textXiaoShuWei.Length == 3)
                        {

                        }
                        else if (textXiaoShuWei.Length == 2)
                        {
                            textXiaoShuWei = 0.ToString() + textXiaoShuWei;
                        }
                        else if (textXiaoShuWei.Length == 1)
                        {
                            textXiaoShuWei = 0.ToString() + 0.ToString() + textXiaoShuWei;
                        }
                        if (diffLenth < 1)
                        {
                            textString = textShouWei + colorStr + cunStr + danWeiTemp + cunEndStr + colorEnd;
                        }
                        else
                        {
                            if (textXiaoShuWei.Length < diffLenth)
                            {
                                textString = textShouWei + "." + xiaoShuWei.ToString() + colorStr + cunStr + danWeiTemp + cunEndStr + colorEnd;
                            }
                            else
                            {
                                string xiaoS = textXiaoShuWei.ToString().Substring(0, diffLenth);
                                textString = textShouWei + "." + xiaoS + colorStr + cunStr + danWeiTemp + cunEndStr + colorEnd;

                            }

                        }
                    }
                }
                break;
            }
        }
        return textString;
    }

    /// <summary>
    /// Types below 5 hide the ImageHand hint, and higher types show it only with no relife, both
    /// only when IsWiillShowImageHand is set. A matching tab opens its panel and closes the others,
    /// using sprite suffix 2 for the selected button and 1 for the rest. Selecting an already open
    /// tab changes nothing. Any unmatched type closes every panel.
    /// </summary>
    private void ChangeScrollState(int type)
    {
        if (type < 5)
        {
            if (IsWiillShowImageHand)
            {
                TheCanvas.Find("ImageHand").gameObject.SetActive(false);
            }
        }
        else
        {
            if (SingleClass<Player>.Instance.RelifeTimes == -1)
            {
                if (IsWiillShowImageHand)
                {
                    TheCanvas.Find("ImageHand").gameObject.SetActive(true);
                }
            }
        }
        if (type == EButtonType.EButtonBall)
        {
            if (!PanelBallScroll.activeSelf)
            {
                PanelBallScroll.SetActive(true);
                PanelHuaKuaiScroll.SetActive(false);
                PanelQiangHuaScroll.SetActive(false);
                PanelShopScroll.SetActive(false);
                PanelSetScroll.SetActive(false);
                ImageDiam.SetActive(false);

                ButtonBall.GetComponent<Image>().sprite = texture2d["ButtonBall2"];
                ButtonHuaKuai.GetComponent<Image>().sprite = texture2d["ButtonHuaKuai1"];
                ButtonQiangHua.GetComponent<Image>().sprite = texture2d["ButtonQiangHua1"];
                ButtonShop.GetComponent<Image>().sprite = texture2d["ButtonShop1"];
                ButtonSet.GetComponent<Image>().sprite = texture2d["ButtonSet1"];
            }
        }
        else if (type == EButtonType.EButtonHuaKuai)
        {
            if (!PanelHuaKuaiScroll.activeSelf)
            {
                PanelHuaKuaiScroll.SetActive(true);
                PanelBallScroll.SetActive(false);
                PanelQiangHuaScroll.SetActive(false);
                PanelShopScroll.SetActive(false);
                PanelSetScroll.SetActive(false);
                ImageDiam.SetActive(false);

                ButtonBall.GetComponent<Image>().sprite = texture2d["ButtonBall1"];
                ButtonHuaKuai.GetComponent<Image>().sprite = texture2d["ButtonHuaKuai2"];
                ButtonQiangHua.GetComponent<Image>().sprite = texture2d["ButtonQiangHua1"];
                ButtonShop.GetComponent<Image>().sprite = texture2d["ButtonShop1"];
                ButtonSet.GetComponent<Image>().sprite = texture2d["ButtonSet1"];
            }

        }
        else if (type == EButtonType.EButtonQiangHua)
        {
            if (!PanelQiangHuaScroll.activeSelf)
            {
                PanelQiangHuaScroll.SetActive(true);
                PanelBallScroll.SetActive(false);
                PanelHuaKuaiScroll.SetActive(false);
                PanelShopScroll.SetActive(false);
                PanelSetScroll.SetActive(false);
                ImageDiam.SetActive(false);

                ButtonBall.GetComponent<Image>().sprite = texture2d["ButtonBall1"];
                ButtonHuaKuai.GetComponent<Image>().sprite = texture2d["ButtonHuaKuai1"];
                ButtonQiangHua.GetComponent<Image>().sprite = texture2d["ButtonQiangHua2"];
                ButtonShop.GetComponent<Image>().sprite = texture2d["ButtonShop1"];
                ButtonSet.GetComponent<Image>().sprite = texture2d["ButtonSet1"];
            }
        }
        else if (type == EButtonType.EButtonSet)
        {
            if (!PanelSetScroll.activeSelf)
            {

                PanelSetScroll.SetActive(true);
                PanelBallScroll.SetActive(false);
                PanelHuaKuaiScroll.SetActive(false);
                PanelQiangHuaScroll.SetActive(false);
                PanelShopScroll.SetActive(false);
                ImageDiam.SetActive(false);

                ButtonBall.GetComponent<Image>().sprite = texture2d["ButtonBall1"];
                ButtonHuaKuai.GetComponent<Image>().sprite = texture2d["ButtonHuaKuai1"];
                ButtonQiangHua.GetComponent<Image>().sprite = texture2d["ButtonQiangHua1"];
                ButtonShop.GetComponent<Image>().sprite = texture2d["ButtonShop1"];
                ButtonSet.GetComponent<Image>().sprite = texture2d["ButtonSet2"];
            }

        }
        else if (type == EButtonType.EButtonShop)
        {
            if (!PanelShopScroll.activeSelf)
            {
                // ImageDiam is visible only while the shop panel is open.
                ImageDiam.SetActive(true);
                PanelShopScroll.SetActive(true);
                PanelBallScroll.SetActive(false);
                PanelHuaKuaiScroll.SetActive(false);
                PanelQiangHuaScroll.SetActive(false);
                PanelSetScroll.SetActive(false);

                ButtonBall.GetComponent<Image>().sprite = texture2d["ButtonBall1"];
                ButtonHuaKuai.GetComponent<Image>().sprite = texture2d["ButtonHuaKuai1"];
                ButtonQiangHua.GetComponent<Image>().sprite = texture2d["ButtonQiangHua1"];
                ButtonShop.GetComponent<Image>().sprite = texture2d["ButtonShop2"];
                ButtonSet.GetComponent<Image>().sprite = texture2d["ButtonSet1"];
            }

        }
        else
        {
            PanelSetScroll.SetActive(false);
            PanelBallScroll.SetActive(false);
            PanelHuaKuaiScroll.SetActive(false);
            PanelQiangHuaScroll.SetActive(false);
            PanelShopScroll.SetActive(false);
            ImageDiam.SetActive(false);

            ButtonBall.GetComponent<Image>().sprite = texture2d["ButtonBall1"];
            ButtonHuaKuai.GetComponent<Image>().sprite = texture2d["ButtonHuaKuai1"];
            ButtonQiangHua.GetComponent<Image>().sprite = texture2d["ButtonQiangHua1"];
            ButtonSet.GetComponent<Image>().sprite = texture2d["ButtonSet1"];
            ButtonShop.GetComponent<Image>().sprite = texture2d["ButtonShop1"];

        }
    }

    /// <summary>
    /// Type 0 starts the one-second counter unless it is already running, and the IsInvoking guard
    /// prevents a second copy. Any other type shows teacher step 6 with argument 1 and restarts the
    /// count from 0.
    /// </summary>
    private void GoFiveMinShowNoColloctGoldTapHere(int type)
    {
        if (type == 0)
        {
            if (!IsInvoking("FiveMinShowNoColloctGoldTapHere"))
            {
                InvokeRepeating("FiveMinShowNoColloctGoldTapHere", 0f, 1f);
            }
        }
        else
        {
            ShowNewTeacher(6, 1);
            CancelInvoke("FiveMinShowNoColloctGoldTapHere");
            FiveMinTime = 0;
            InvokeRepeating("FiveMinShowNoColloctGoldTapHere", 0f, 1f);
        }
    }

    /// <summary>
    /// InvokeRepeating with delay 0 ticks at once, so the count reaches 1 right away. With
    /// FiveMinConnlectGoldTime = 300, teacher step 6 shows at tick 300, and at tick 310 the cycle
    /// restarts through GoFiveMinShowNoColloctGoldTapHere(1).
    /// </summary>
    private void FiveMinShowNoColloctGoldTapHere()
    {
        FiveMinTime++;
        if (FiveMinTime == SingleClass<GameInit>.Instance.FiveMinConnlectGoldTime)
        {
            ShowNewTeacher(6, 0);
        }
        if (FiveMinTime == SingleClass<GameInit>.Instance.FiveMinConnlectGoldTime + 10)
        {
            GoFiveMinShowNoColloctGoldTapHere(1);
        }

    }
}
