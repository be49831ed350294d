/*
 * Handles presses and releases on the fight scene's scroll-panel buttons: gold upgrades of balls
 * and HuaKuai items, timed QiangHua boosts granted after rewarded ads, shop purchases with
 * diamonds or through the IAP SDK, and the music toggle. The panel comes from this object's name
 * and the item from the numeric name of the pressed button's parent. Holding a ball or HuaKuai
 * button runs a repeating invoke that upgrades on each tick until release, and the release itself
 * upgrades once more. State lives in Player, the Json tables and FightMgr. Ads and store purchases
 * finish in SDKCallBack callbacks that are assigned before they start.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using MyFramework;
using UnityEngine;
using IxlaTorGame.Tools.IAP;

public class ButtonSelfMgr : UiBase
{
	/// <summary>
	/// Set from the GameObject name in OnStart. OnBtnClick and OnBtnUp switch on it, so a panel
	/// whose name matches none of their cases ignores every button.
	/// </summary>
	private string panelName = string.Empty;

	/// <summary>
	/// Ball index that the repeating BallScrollButtonClick upgrades; it is set on press and read on
	/// each tick.
	/// </summary>
	private int whichBall = 1;

	/// <summary>
	/// HuaKuai index for the repeating HuaKuaiScrollButtonClick, set on press.
	/// </summary>
	private int whichHuaKuai = -1;

	/// <summary>
	/// Index of the pending QiangHua entry for QiangHua to grant. -1 means nothing is pending, and
	/// QiangHua resets it to -1 after granting, so a second call does nothing.
	/// </summary>
	private int Which = -1;

	/// <summary>
	/// Set by the ad-finish callback. QiangHua grants nothing unless this flag or InQiangHuaTesHu
	/// is true, and it clears this flag after granting.
	/// </summary>
	private bool IsPlayedVideoAds;

	private FightMgr fightMgr;

	/// <summary>
	/// True while a ball button is held. The repeating tick checks it and stops itself once the
	/// release clears it.
	/// </summary>
	private bool IsUpBallIng;

	private bool IsUpHuaKuaiIng;

	/// <summary>
	/// True only while GoQianghuaFirst runs. It lets QiangHua grant without an ad and forces fixed
	/// durations for give types 1 and 2.
	/// </summary>
	private bool InQiangHuaTesHu;

	/// <summary>
	/// Rebuilt on every upgrade call, with small-ball levels first and super-ball levels after
	/// them, so one index reaches either array.
	/// </summary>
	private ObscuredInt[] ballLevelArray;

	/// <summary>
	/// 1 marks a grant that came from a video ad, which makes QiangHua send analytics events and
	/// raise the VideoAdsTimes counter; 0 skips them.
	/// </summary>
	private int InQiangHuaType;

	private string GoldSqlS;

	protected override void OnStart()
	{
		base.OnStart();
		panelName = gameObject.name;
		// Looks up FightMgr on the object named MainCamera. Every handler below dereferences it,
		// so the scene needs that object with that component before any button fires.
		fightMgr = GameObject.Find("MainCamera").GetComponent<FightMgr>();
	}

	/// <summary>
	/// Starts the hold-to-repeat loop: the first tick comes after 0.8 s, then one every 0.1 s.
	/// Types 2 and 3, and any other value, start nothing.
	/// </summary>
	private void GoTimer(int type)
	{
		switch (type)
		{
		case 0:
			InvokeRepeating("BallScrollButtonClick", 0.8f, 0.1f);
			break;
		case 1:
			InvokeRepeating("HuaKuaiScrollButtonClick", 0.8f, 0.1f);
			break;
		default:
			return;
		case 2:
		case 3:
			break;
		}
	}

	/// <summary>
	/// Press handler. Only the ball and HuaKuai panels react to a press, and only outside the
	/// tutorial (teachStep -1); they set the held flag and start the repeat. int.Parse throws if
	/// the parent's name is not a number.
	/// </summary>
	protected override void OnBtnClick(GameObject go)
	{
		base.OnBtnClick(go);
		int which = int.Parse(go.transform.parent.name);
		switch (panelName)
		{
		case "PanelBallScroll":
		{
			if (fightMgr.teachStep != -1)
			{
				break;
			}
			IsUpBallIng = true;
			whichBall = which;
			GoTimer(0);
			break;
		}
		case "PanelHuaiKuaiScroll":
		{
			if (fightMgr.teachStep != -1)
			{
				break;
			}
			IsUpHuaKuaiIng = true;
			whichHuaKuai = which;
			GoTimer(1);
			break;
		}
		}
	}

	/// <summary>
	/// Runs once when the tutorial ends. It grants QiangHua entries 3 and then 2 without an ad, 0.1
	/// s apart. InQiangHuaType 0 keeps analytics out, and the flag is cleared only after another
	/// 0.1 s, so both grants see it.
	/// </summary>
	private IEnumerator GoQianghuaFirst()
	{
		yield return new WaitForSeconds(0.1f);
		InQiangHuaTesHu = true;
		InQiangHuaType = 0;
		Which = 3;
		QiangHua();
		Debug.Log("QiangHua 3 InQiangHuaTesHu");
		yield return new WaitForSeconds(0.1f);
		InQiangHuaType = 0;
		Which = 2;
		QiangHua();
		Debug.Log("QiangHua 2 InQiangHuaTesHu");
		yield return new WaitForSeconds(0.1f);
		InQiangHuaTesHu = false;
	}

	/// <summary>
	/// Release handler. Every panel is blocked while teachStep is not -1, with one exception: the
	/// tutorial release on ball 1 at step 4 for a player whose IsFirst is 0, which ends the
	/// tutorial.
	/// </summary>
	protected override void OnBtnUp(GameObject go)
	{
		base.OnBtnUp(go);
		int which = int.Parse(go.transform.parent.name);
		switch (panelName)
		{
		case "PanelBallScroll":
		{
			// Players past the tutorial (IsFirst 1) get one upgrade on release. The held flag is
			// cleared first so the pending repeat tick cancels itself. Example: a tap released
			// after 0.3 s upgrades once here; the first tick at 0.8 s then sees the flag false,
			// cancels and saves.
			if (SingleClass<Player>.Instance.IsFirst == 1)
			{
				IsUpBallIng = false;
				BallScrollButtonUp(which);
				break;
			}
			// Tutorial finish: hides the hint, sets teachStep to -1, stores IsFirst 1, performs
			// the upgrade, then starts the free boosts.
			if (SingleClass<Player>.Instance.IsFirst == 0 && fightMgr.teachStep == 4 && which == 1)
			{
				IsUpBallIng = false;
				fightMgr.taphere4.SetActive(false);
				fightMgr.teachStep = -1;
				fightMgr.ChangeButtonState();
				SingleClass<Player>.Instance.IsFirst = 1;
				SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "IsFirst", 0.ToString(), 1.ToString());
				BallScrollButtonUp(which);
				StartCoroutine(GoQianghuaFirst());
			}
			break;
		}
		case "PanelHuaiKuaiScroll":
		{
			if (fightMgr.teachStep != -1)
			{
				break;
			}
			IsUpHuaKuaiIng = false;
			HuaKuaiScrollButtonUp(which);
			break;
		}
		case "PanelQiangHuaScroll":
		{
			if (fightMgr.teachStep != -1)
			{
				break;
			}
			QiangHuaScrollButtonClick(which);
			break;
		}
		case "PanelShopScroll":
		{
			if (fightMgr.teachStep != -1)
			{
				break;
			}
			ShopScrollButtonClick(which);
			break;
		}
		case "PanelSetScroll":
		{
			if (fightMgr.teachStep != -1)
			{
				break;
			}
			SetScrollButtonClick(which);
			break;
		}
		}
	}

	/// <summary>
	/// Writes the whole level array of one ball family: 0 writes SmallBallLevel and 1 writes
	/// SuperBallLevel. Any other value writes nothing.
	/// </summary>
	private void SaveBallDate(int smallType)
	{
		if (smallType == 0)
		{
			SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "SmallLevel", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.SmallBallLevel));
		}
		else if (smallType == 1)
		{
			SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "SuperLevel", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.SuperBallLevel));
		}
	}

	/// <summary>
	/// Saves Gold and all HuaKuai levels together. It is called when a hold ends and on a first
	/// unlock.
	/// </summary>
	private void SaveHuakuaiDate()
	{
		SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Gold", 0.ToString(), SingleClass<Player>.Instance.Gold.getbigDateS());
		SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "HuaKuaiLevel", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.HuaKuaiLevel));
	}

	/// <summary>
	/// Queues a save code in FightMgr.sqlTypeList at most once, skipping a code that is already
	/// queued. The codes passed here are 0 after gold changes, 1 with small-ball levels, 2 with
	/// super-ball levels and 3 with HuaKuai levels.
	/// </summary>
	private void SaveSql(int SqlType)
	{
		if (fightMgr.sqlTypeList.Count == 0 || !fightMgr.sqlTypeList.Contains(SqlType))
		{
			fightMgr.sqlTypeList.Add(SqlType);
		}
	}

	/// <summary>
	/// Repeating tick while a ball button is held. Once the flag is cleared, it cancels all invokes
	/// on this component and saves the level array of whichBall's family. Otherwise it performs one
	/// upgrade per tick.
	/// </summary>
	private void BallScrollButtonClick()
	{
		int ballType = -1;
		if (!IsUpBallIng)
		{
			CancelInvoke();
			SaveBallDate(whichBall < 12 ? 0 : 1);
			return;
		}
		string levelText = SingleClass<Player>.Instance.SmallBallLevel.ToString() + "," + SingleClass<Player>.Instance.SuperBallLevel.ToString();
		ballLevelArray = new ObscuredInt[SingleClass<Player>.Instance.SmallBallLevel.Length + SingleClass<Player>.Instance.SuperBallLevel.Length];
		SingleClass<Player>.Instance.SmallBallLevel.CopyTo(ballLevelArray, 0);
		SingleClass<Player>.Instance.SuperBallLevel.CopyTo(ballLevelArray, SingleClass<Player>.Instance.SmallBallLevel.Length);
		int playerLevel = SingleClass<Player>.Instance.Level;
		int ballLevel = ballLevelArray[whichBall];
		// Held repeats only upgrade balls already past level 0. Level 0 and level 999 end the tick
		// without spending, so unlocking happens only on release in BallScrollButtonUp.
		if (ballLevel == 0 || ballLevel == 999)
		{
			return;
		}
		int upLockLevel = SingleClass<SmallBallJson>.Instance.smallBallJsonBig[whichBall].UpLockLevel;
		BigDate curGold = new BigDate();
		curGold.SetBigDate(SingleClass<Player>.Instance.Gold.bigDate);
		BigDate unlockGold = new BigDate();
		unlockGold.SetBigDate(SingleClass<SmallBallJson>.Instance.smallBallJsonBig[whichBall].UpLockGold.bigDate);
		if (ballLevel == 0 && playerLevel < upLockLevel)
		{
			return;
		}
		// Gold is compared with the unlock cost even for upgrades, so an upgrade also needs at
		// least that much. A ChaZhi result of -1 ends the call before any gold is spent.
		if (curGold.ChaZhi(unlockGold.bigDate) == -1)
		{
			return;
		}
		if (ballLevel == 0)
		{
			if (SingleClass<Player>.Instance.Gold.ChaZhi(unlockGold.bigDate) == -1)
			{
				return;
			}
			SingleClass<Player>.Instance.Gold.Jian(unlockGold.bigDate);
		}
		else
		{
			// The upgrade cost comes from curSmallBallBigsNeedGold, which
			// UpdateCurSmallBallBigData refreshes after each level rise below, so each tick
			// charges the price of the next level.
			BigDate upgradeGold = new BigDate();
			upgradeGold.SetBigDate(SingleClass<SmallBallJson>.Instance.curSmallBallBigsNeedGold[whichBall].bigDate);
			if (SingleClass<Player>.Instance.Gold.ChaZhi(upgradeGold.bigDate) == -1)
			{
				return;
			}
			SingleClass<Player>.Instance.Gold.Jian(upgradeGold.bigDate);
		}
		BigDate tempDate = new BigDate();
		// Indexes below 12 are small balls; the rest map to SuperBallLevel offset by 12. For
		// example, whichBall 14 raises SuperBallLevel[2].
		if (whichBall < 12)
		{
			ballType = 0;
			SingleClass<Player>.Instance.SmallBallLevel[whichBall]++;
			SingleClass<SmallBallJson>.Instance.UpdateCurSmallBallBigData(whichBall, SingleClass<Player>.Instance.SmallBallLevel[whichBall], 0);
			SingleClass<SmallBallJson>.Instance.UpdateCurSmallBallBigData(whichBall, SingleClass<Player>.Instance.SmallBallLevel[whichBall], 1);
		}
		else
		{
			ballType = 1;
			SingleClass<Player>.Instance.SuperBallLevel[whichBall - 12]++;
			SingleClass<SmallBallJson>.Instance.UpdateCurSmallBallBigData(whichBall, SingleClass<Player>.Instance.SuperBallLevel[whichBall - 12], 0);
			SingleClass<SmallBallJson>.Instance.UpdateCurSmallBallBigData(whichBall, SingleClass<Player>.Instance.SuperBallLevel[whichBall - 12], 1);
		}
		// DPS is recomputed after the level change so the bottom display shows the new value.
		SingleClass<Player>.Instance.UpdateDps();
		fightMgr.ChangeBottomDpsValueUi();
		// Ball 0 gets no scene object here. For any other ball, an existing SmallBallMgr with the
		// same number is re-initialised with the new level data. A new ball is created only when
		// none exists and the ball was at level 0.
		if (whichBall != 0)
		{
			bool needCreate = true;
			for (int i = 0; i < fightMgr.SmallBallList.Count; i++)
			{
				if (fightMgr.SmallBallList[i].GetComponent<SmallBallMgr>().smallBall.number == whichBall)
				{
					needCreate = false;
					fightMgr.SmallBallList[i].GetComponent<SmallBallMgr>().smallBall.InitSmallBall(whichBall);
					break;
				}
			}
			if (needCreate && ballLevel == 0)
			{
				fightMgr.CheckCreateSmallBall(whichBall, ballType);
			}
		}
		fightMgr.ChangeTopGoldUi();
	}

	private void CheckUnLockSuperBall(int which)
	{
	}

	/// <summary>
	/// Single upgrade or unlock on release. Unlike the held tick, it can unlock level-0 balls,
	/// queues saves with SaveSql and handles tutorial hints first.
	/// </summary>
	private void BallScrollButtonUp(int which)
	{
		// Calls HidNewTeacher for this ball while the player level is below 21.
		if (SingleClass<Player>.Instance.Level < 21)
		{
			fightMgr.HidNewTeacher(which, 0);
		}
		// For a player above level 39 with RelifeTimes -1 whose EWhichBallPhyAtk super ball is
		// still at level 0, any ball release hides the taphere3 and taphere15 hints.
		if (SingleClass<Player>.Instance.Level > 39 && SingleClass<Player>.Instance.RelifeTimes == -1 && SingleClass<Player>.Instance.SuperBallLevel[(int)EWhichBall.EWhichBallPhyAtk] == 0)
		{
			if (fightMgr.taphere3.activeSelf)
			{
				fightMgr.taphere3.SetActive(false);
			}
			if (fightMgr.taphere15.activeSelf)
			{
				fightMgr.taphere15.SetActive(false);
			}
		}
		string levelText = SingleClass<Player>.Instance.SmallBallLevel.ToString() + "," + SingleClass<Player>.Instance.SuperBallLevel.ToString();
		ballLevelArray = new ObscuredInt[SingleClass<Player>.Instance.SmallBallLevel.Length + SingleClass<Player>.Instance.SuperBallLevel.Length];
		SingleClass<Player>.Instance.SmallBallLevel.CopyTo(ballLevelArray, 0);
		SingleClass<Player>.Instance.SuperBallLevel.CopyTo(ballLevelArray, SingleClass<Player>.Instance.SmallBallLevel.Length);
		int playerLevel = SingleClass<Player>.Instance.Level;
		int ballLevel = ballLevelArray[which];
		if (ballLevel == 999)
		{
			return;
		}
		int upLockLevel = SingleClass<SmallBallJson>.Instance.smallBallJsonBig[which].UpLockLevel;
		BigDate curGold = new BigDate();
		curGold.SetBigDate(SingleClass<Player>.Instance.Gold.bigDate);
		BigDate unlockGold = new BigDate();
		unlockGold.SetBigDate(SingleClass<SmallBallJson>.Instance.smallBallJsonBig[which].UpLockGold.bigDate);
		if (ballLevel == 0 && playerLevel < upLockLevel)
		{
			return;
		}
		if (curGold.ChaZhi(unlockGold.bigDate) == -1)
		{
			return;
		}
		if (ballLevel == 0)
		{
			if (SingleClass<Player>.Instance.Gold.ChaZhi(unlockGold.bigDate) == -1)
			{
				return;
			}
			// Unlocking a small ball spends the unlock gold here and may send an analytics event.
			// Unlocking a super ball (index 12 or more) spends nothing here; once the gold checks
			// pass, it only opens the relife panel and returns.
			if (which < 12)
			{
				SingleClass<Player>.Instance.Gold.Jian(unlockGold.bigDate);
				if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
				{
					MonoSingleton<Analytics>.Instance().SendEvent(1, 0, which);
				}
			}
			else
			{
				fightMgr.ShowRelifePanel(which);
				return;
			}
		}
		else
		{
			BigDate upgradeGold = new BigDate();
			upgradeGold.SetBigDate(SingleClass<SmallBallJson>.Instance.curSmallBallBigsNeedGold[which].bigDate);
			if (SingleClass<Player>.Instance.Gold.ChaZhi(upgradeGold.bigDate) == -1)
			{
				return;
			}
			SingleClass<Player>.Instance.Gold.Jian(upgradeGold.bigDate);
		}
		BigDate tempDate = new BigDate();
		string sql = "update User set Gold=\"" + SingleClass<Player>.Instance.Gold.getbigDateS() + "\"";
		// Gold and the changed level array are queued for saving. A first unlock also writes the
		// array at once through SaveBallDate below.
		SaveSql(0);
		int ballType = -1;
		if (which < 12)
		{
			ballType = 0;
			SingleClass<Player>.Instance.SmallBallLevel[which]++;
			SingleClass<SmallBallJson>.Instance.UpdateCurSmallBallBigData(which, SingleClass<Player>.Instance.SmallBallLevel[which], 0);
			SingleClass<SmallBallJson>.Instance.UpdateCurSmallBallBigData(which, SingleClass<Player>.Instance.SmallBallLevel[which], 1);
			string sql2 = "update User set SmallLevel=\"" + SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.SmallBallLevel) + "\"";
			SaveSql(1);
		}
		else
		{
			ballType = 1;
			SingleClass<Player>.Instance.SuperBallLevel[which - 12]++;
			SingleClass<SmallBallJson>.Instance.UpdateCurSmallBallBigData(which, SingleClass<Player>.Instance.SuperBallLevel[which - 12], 0);
			SingleClass<SmallBallJson>.Instance.UpdateCurSmallBallBigData(which, SingleClass<Player>.Instance.SuperBallLevel[which - 12], 1);
			string sql3 = "update User set SuperLevel=\"" + SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.SuperBallLevel) + "\"";
			SaveSql(2);
		}
		SingleClass<Player>.Instance.UpdateDps();
		fightMgr.ChangeBottomDpsValueUi();
		if (which != 0)
		{
			bool needCreate = true;
			for (int i = 0; i < fightMgr.SmallBallList.Count; i++)
			{
				if (fightMgr.SmallBallList[i].GetComponent<SmallBallMgr>().smallBall.number == which)
				{
					needCreate = false;
					fightMgr.SmallBallList[i].GetComponent<SmallBallMgr>().smallBall.InitSmallBall(which);
					break;
				}
			}
			if (needCreate && ballLevel == 0)
			{
				SaveBallDate(ballType);
				fightMgr.CheckCreateSmallBall(which, ballType);
			}
		}
		fightMgr.ChangeTopGoldUi();
	}

	/// <summary>
	/// Repeating tick for a held HuaKuai button, built like the ball tick, except that level-0
	/// items can be unlocked here too. When the hold ends, it saves gold and the HuaKuai levels.
	/// </summary>
	private void HuaKuaiScrollButtonClick()
	{
		if (!IsUpHuaKuaiIng)
		{
			CancelInvoke();
			SaveHuakuaiDate();
			return;
		}
		int level = SingleClass<Player>.Instance.Level;
		int huaKuaiLevel = SingleClass<Player>.Instance.HuaKuaiLevel[whichHuaKuai];
		if (huaKuaiLevel == 999)
		{
			return;
		}
		int upLockLevel = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[whichHuaKuai].UpLockLevel;
		BigDate curGold = new BigDate();
		curGold.SetBigDate(SingleClass<Player>.Instance.Gold.bigDate);
		BigDate unlockGold = new BigDate();
		unlockGold.SetBigDate(SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[whichHuaKuai].UpLockGold.bigDate);
		if (huaKuaiLevel == 0 && level < upLockLevel)
		{
			return;
		}
		if (curGold.ChaZhi(unlockGold.bigDate) == -1)
		{
			return;
		}
		if (huaKuaiLevel == 0)
		{
			if (SingleClass<Player>.Instance.Gold.ChaZhi(unlockGold.bigDate) == -1)
			{
				return;
			}
			SingleClass<Player>.Instance.Gold.Jian(unlockGold.bigDate);
			// The first unlock of HuaKuai 1 stores the local time in PlayerPrefs as year-month-day
			// hour:minute:second without zero padding. Later unlocks keep the stored value because
			// of the HasKey check.
			if (whichHuaKuai == 1 && !PlayerPrefs.HasKey("UnLockDownHuakTime"))
			{
				int year = System.DateTime.Now.Year;
				int month = System.DateTime.Now.Month;
				int day = System.DateTime.Now.Day;
				int hour = System.DateTime.Now.Hour;
				int minute = System.DateTime.Now.Minute;
				int second = System.DateTime.Now.Second;
				string value = year + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + second;
				PlayerPrefs.SetString("UnLockDownHuakTime", value);
			}
		}
		else
		{
			BigDate upgradeGold = new BigDate();
			upgradeGold.SetBigDate(SingleClass<HuaKuaiJson>.Instance.curHuakuaiNeedGolds[whichHuaKuai].bigDate);
			if (SingleClass<Player>.Instance.Gold.ChaZhi(upgradeGold.bigDate) == -1)
			{
				return;
			}
			SingleClass<Player>.Instance.Gold.Jian(upgradeGold.bigDate);
		}
		string sql = "update User set Gold=\"" + SingleClass<Player>.Instance.Gold.getbigDateS() + "\"";
		// The level is raised before UpdateCurHuaKuaiNeedGolds so that the next cost is computed
		// for the new level.
		SingleClass<Player>.Instance.HuaKuaiLevel[whichHuaKuai]++;
		SingleClass<HuaKuaiJson>.Instance.UpdateCurHuaKuaiNeedGolds(whichHuaKuai);
		string sql2 = "update User set HuaKuaiLevel=\"" + SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.HuaKuaiLevel) + "\"";
		SaveSql(0);
		SaveSql(3);
		int id = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[whichHuaKuai].Id;
		// An entry with Id 0 re-initialises the YunTunTu buff and restarts its timer on every
		// level rise. Other entries are shown on the field only when just unlocked from level 0.
		if (id == 0)
		{
			SingleClass<Player>.Instance.InitYunTunTuBuff();
			fightMgr.GoYunTunTuTimer();
		}
		else if (huaKuaiLevel == 0)
		{
			fightMgr.ShowHuaKuai(id);
		}
		fightMgr.ChangeTopGoldUi();
	}

	/// <summary>
	/// Single HuaKuai upgrade on release. Releasing HuaKuai 1 shows tutorial hint 8, and hint 0 of
	/// type 1 is hidden on every release. Saving happens here only on a first unlock of an entry
	/// whose Id is not 0.
	/// </summary>
	private void HuaKuaiScrollButtonUp(int which)
	{
		if (which == 1)
		{
			fightMgr.ShowNewTeacher(8, 1);
		}
		fightMgr.HidNewTeacher(0, 1);
		int level = SingleClass<Player>.Instance.Level;
		int huaKuaiLevel = SingleClass<Player>.Instance.HuaKuaiLevel[which];
		if (huaKuaiLevel == 999)
		{
			return;
		}
		int upLockLevel = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[which].UpLockLevel;
		BigDate curGold = new BigDate();
		curGold.SetBigDate(SingleClass<Player>.Instance.Gold.bigDate);
		BigDate unlockGold = new BigDate();
		unlockGold.SetBigDate(SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[which].UpLockGold.bigDate);
		if (huaKuaiLevel == 0 && level < upLockLevel)
		{
			return;
		}
		if (curGold.ChaZhi(unlockGold.bigDate) == -1)
		{
			return;
		}
		if (huaKuaiLevel == 0)
		{
			if (SingleClass<Player>.Instance.Gold.ChaZhi(unlockGold.bigDate) == -1)
			{
				return;
			}
			SingleClass<Player>.Instance.Gold.Jian(unlockGold.bigDate);
			if (which == 1 && !PlayerPrefs.HasKey("UnLockDownHuakTime"))
			{
				int year = System.DateTime.Now.Year;
				int month = System.DateTime.Now.Month;
				int day = System.DateTime.Now.Day;
				int hour = System.DateTime.Now.Hour;
				int minute = System.DateTime.Now.Minute;
				int second = System.DateTime.Now.Second;
				string value = year + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + second;
				PlayerPrefs.SetString("UnLockDownHuakTime", value);
			}
		}
		else
		{
			BigDate upgradeGold = new BigDate();
			upgradeGold.SetBigDate(SingleClass<HuaKuaiJson>.Instance.curHuakuaiNeedGolds[which].bigDate);
			if (SingleClass<Player>.Instance.Gold.ChaZhi(upgradeGold.bigDate) == -1)
			{
				return;
			}
			SingleClass<Player>.Instance.Gold.Jian(upgradeGold.bigDate);
		}
		SingleClass<Player>.Instance.HuaKuaiLevel[which]++;
		SingleClass<HuaKuaiJson>.Instance.UpdateCurHuaKuaiNeedGolds(which);
		string sql = "update User set HuaKuaiLevel=\"" + SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.HuaKuaiLevel) + "\"";
		int id = SingleClass<HuaKuaiJson>.Instance.huaKuaiJsonBig[which].Id;
		if (id == 0)
		{
			SingleClass<Player>.Instance.InitYunTunTuBuff();
			fightMgr.GoYunTunTuTimer();
		}
		else if (huaKuaiLevel == 0)
		{
			SaveHuakuaiDate();
			fightMgr.ShowHuaKuai(id);
		}
		fightMgr.ChangeTopGoldUi();
	}

	/// <summary>
	/// Assigned as the ad-finish callback. It marks the ad as watched so that the close callback's
	/// QiangHua grants the boost.
	/// </summary>
	private void FinishVideoAds()
	{
		IsPlayedVideoAds = true;
	}

	/// <summary>
	/// Grants the boost of QiangHua entry Which. It is called directly or as the ad-close callback,
	/// so it first restores the time scale of 1 that was set to 0 while the ad played. Without a
	/// finished ad or the tutorial flag, it returns before granting.
	/// </summary>
	private void QiangHua()
	{
		Time.timeScale = 1f;
		if (!InQiangHuaTesHu && !IsPlayedVideoAds)
		{
			return;
		}
		SingleClass<GameInit>.Instance.IsPlayeAds = false;
		if (Which == -1)
		{
			return;
		}
		if (SingleClass<GameInit>.Instance.IsOpenAnalytics && InQiangHuaType == 1)
		{
			MonoSingleton<Analytics>.Instance().SendEvent(2, 3, Which);
			MonoSingleton<Analytics>.Instance().SendEvent(2, 5, Which);
			int videoAdsTimes = PlayerPrefs.GetInt("VideoAdsTimes");
			videoAdsTimes++;
			PlayerPrefs.SetInt("VideoAdsTimes", videoAdsTimes);
			MonoSingleton<Analytics>.Instance().SendEvent(2, 11, -1);
		}
		// BuyType is read, but only GiveType chooses the effect. Types not listed below grant
		// nothing and still reach the cleanup.
		QiangHuaDate qiangHuaDate = SingleClass<QiangHuaJson>.Instance.qiangHuaDate;
		int buyType = qiangHuaDate.TheQiangHuaDates[Which].BuyType;
		int giveType = qiangHuaDate.TheQiangHuaDates[Which].GiveType;
		// Give type 0 adds the entry's duration to ClickTenBeiTime. The timer starts fresh (mode
		// 0) only if none was running, and then the multiplier comes from entry 0's GiveVale
		// whatever Which is. Otherwise mode 1 is used.
		if (giveType == 0)
		{
			int oldClickTime = SingleClass<Player>.Instance.ClickTenBeiTime;
			SingleClass<Player>.Instance.ClickTenBeiTime += qiangHuaDate.TheQiangHuaDates[Which].Time;
			if (oldClickTime == 0)
			{
				fightMgr.GoClickTenBeiTimer(0);
				SingleClass<Player>.Instance.QHClickBeiShu = SingleClass<QiangHuaJson>.Instance.qiangHuaDate.TheQiangHuaDates[0].GiveVale;
			}
			else
			{
				fightMgr.GoClickTenBeiTimer(1);
			}
		}
		else if (giveType == 1)
		{
			int oldSpeedTime = SingleClass<Player>.Instance.SmallAddSpeedTime;
			SingleClass<Player>.Instance.SmallAddSpeedTime += qiangHuaDate.TheQiangHuaDates[Which].Time;
			// During the tutorial grant, the speed duration is set to a fixed value instead of the
			// sum.
			if (InQiangHuaTesHu)
			{
				SingleClass<Player>.Instance.SmallAddSpeedTime = 300;
			}
			if (oldSpeedTime <= 0)
			{
				SingleClass<Player>.Instance.QHAddSmallSpeed = SingleClass<GameInit>.Instance.QiangHuaAddSmallMoveSpeed;
				fightMgr.GoAddSmallSpeedTimer(0);
			}
			else
			{
				fightMgr.GoAddSmallSpeedTimer(1);
			}
		}
		else if (giveType == 2)
		{
			int oldShouRuTime = SingleClass<Player>.Instance.SmallShouRuTenBeiTime;
			SingleClass<Player>.Instance.SmallShouRuTenBeiTime += qiangHuaDate.TheQiangHuaDates[Which].Time;
			if (InQiangHuaTesHu)
			{
				SingleClass<Player>.Instance.SmallShouRuTenBeiTime = 480;
			}
			// When this timer starts fresh, the income multiplier comes from entry 3's GiveVale.
			if (oldShouRuTime == 0)
			{
				fightMgr.GoShouRuTenBeiTimer(0);
				SingleClass<Player>.Instance.QHShouRuBeiShu = SingleClass<QiangHuaJson>.Instance.qiangHuaDate.TheQiangHuaDates[3].GiveVale;
			}
			else
			{
				fightMgr.GoShouRuTenBeiTimer(1);
			}
		}
		else if (giveType == 6)
		{
			// Give type 6 starts the effect with the entry's time and value when
			// InClickAllBigBallTime is 0. While the effect runs, the time is added to ChiXuTime
			// instead.
			if (fightMgr.InClickAllBigBallTime == 0f)
			{
				float giveVale = qiangHuaDate.TheQiangHuaDates[Which].GiveVale;
				int time = qiangHuaDate.TheQiangHuaDates[Which].Time;
				fightMgr.GoClickAllBigBall(time, giveVale);
			}
			else
			{
				fightMgr.ChiXuTime += qiangHuaDate.TheQiangHuaDates[Which].Time;
			}
		}
		// The callbacks are cleared and Which is reset so a later ad close does not grant again.
		// IsPlayedVideoAds is cleared last, so the next ad must finish again.
		SDKCallBack.Instance.OnBackVideoAdsFinish = null;
		SDKCallBack.Instance.OnBackVideoAdsClose = null;
		Which = -1;
		fightMgr.ShowQiangHuaScroll(0);
		IsPlayedVideoAds = false;
	}

	/// <summary>
	/// Boost panel release. Buy type 0 grants through a rewarded ad, type 1 adds diamonds, and type
	/// 2 spends diamonds on a permanent or gold effect.
	/// </summary>
	private void QiangHuaScrollButtonClick(int which)
	{
		QiangHuaDate qiangHuaDate = SingleClass<QiangHuaJson>.Instance.qiangHuaDate;
		int buyType = qiangHuaDate.TheQiangHuaDates[which].BuyType;
		int giveType = qiangHuaDate.TheQiangHuaDates[which].GiveType;
		if (SingleClass<GameInit>.Instance.IsOpenAnalytics && buyType == 0)
		{
			MonoSingleton<Analytics>.Instance().SendEvent(0, 2, which);
		}
		switch (buyType)
		{
		case 0:
			Which = which;
			// The first-ever tap on entry 0 by a player with RelifeTimes -1 is granted without an
			// ad. IsPlayedVideoAds is set by hand so QiangHua passes its check, and the
			// PlayerPrefs flag then blocks this path.
			if (which == 0 && PlayerPrefs.GetInt("IsClickFirstQiangHua") == 0 && SingleClass<Player>.Instance.RelifeTimes == -1)
			{
				if (fightMgr.taphere12.activeSelf)
				{
					fightMgr.taphere12.SetActive(false);
				}
				if (fightMgr.taphere13.activeSelf)
				{
					fightMgr.taphere13.SetActive(false);
				}
				InQiangHuaType = 1;
				IsPlayedVideoAds = true;
				QiangHua();
				PlayerPrefs.SetInt("IsClickFirstQiangHua", 1);
				fightMgr.ShowQiangHuaScroll(0);
			}
			else if (SingleClass<GameInit>.Instance.IsQiangHuaCanPlayAds)
			{
				// The ad is shown only when the SDK reports 1 for the placement and the device has
				// a network; offline forces state 0. IsQiangHuaCanPlayAds is cleared before
				// showing, and time stops until QiangHua restores it on close.
				int adsState = IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					adsState = 0;
				}
				if (adsState == 1)
				{
					SingleClass<GameInit>.Instance.IsQiangHuaCanPlayAds = false;
					fightMgr.ShowQiangHuaScroll(0);
					SDKCallBack.Instance.OnBackVideoAdsFinish = FinishVideoAds;
					SDKCallBack.Instance.OnBackVideoAdsClose = QiangHua;
					InQiangHuaType = 1;
					SingleClass<GameInit>.Instance.IsPlayeAds = true;
					IxlatorIAPSDK.showIncentivizedVideoWithPlacement("VideoAdsName");
					Time.timeScale = 0f;
				}
			}
			break;
		case 1:
		{
			// Buy type 1 adds GiveVale diamonds, saves the new total and refreshes the diamond
			// display.
			int buyNeed = qiangHuaDate.TheQiangHuaDates[which].BuyNeed;
			int giveValue = (int)qiangHuaDate.TheQiangHuaDates[which].GiveVale;
			SingleClass<Player>.Instance.Diam += giveValue;
			SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Diam", 0.ToString(), SingleClass<Player>.Instance.Diam.ToString());
			fightMgr.ChangeDiamUi();
			break;
		}
		case 2:
		{
			int buyNeed = qiangHuaDate.TheQiangHuaDates[which].BuyNeed;
			int giveValue = (int)qiangHuaDate.TheQiangHuaDates[which].GiveVale;
			int diam = SingleClass<Player>.Instance.Diam;
			// When Diam is below BuyNeed, nothing is spent or granted.
			if (diam >= buyNeed)
			{
				SingleClass<Player>.Instance.Diam -= buyNeed;
				SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Diam", 0.ToString(), SingleClass<Player>.Instance.Diam.ToString());
				fightMgr.ChangeDiamUi();
			}
			else
			{
				break;
			}
			switch (giveType)
			{
			case 4:
				// Entries of give type 4 map to Forever slots by an offset of 6; for example,
				// which 7 raises Forever[1]. InitAllBeishu recomputes multipliers before the array
				// is saved and the UI refreshed.
				SingleClass<Player>.Instance.Forever[which - 6] += giveValue;
				SingleClass<Player>.Instance.InitAllBeishu();
				SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Forever", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.Forever));
				fightMgr.ChangeTotleBeiShuUi();
				fightMgr.ChangeBottomDpsValueUi();
				break;
			case 5:
			{
				SingleClass<Player>.Instance.Gold.Chen(2f);
				SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Gold", 0.ToString(), SingleClass<Player>.Instance.Gold.getbigDateS());
				fightMgr.ChangeTopGoldUi();
				break;
			}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Returns a shop button's animation to state 1 after 3 s. It is started when a purchase is
	/// tried offline.
	/// </summary>
	private IEnumerator StopShopButtonAnimation(int which)
	{
		yield return new WaitForSeconds(3f);
		fightMgr.PlayShopButtonAnimation(which, 1);
	}

	/// <summary>
	/// Shop panel release. Buy type 0 is a rewarded ad, type 1 a store purchase through
	/// SDKCallBack, and type 2 a diamond purchase.
	/// </summary>
	private void ShopScrollButtonClick(int which)
	{
		ShopDate shopDate = SingleClass<ShopJson>.Instance.shopDate;
		int buyType = shopDate.TheShopDates[which].BuyType;
		int giveType = shopDate.TheShopDates[which].GiveType;
		switch (buyType)
		{
		case 0:
		{
			if (!SingleClass<GameInit>.Instance.IsQiangHuaCanPlayAds)
			{
				break;
			}
			// Which holds the shop index, and QiangHua, run as the close callback, reads it as an
			// index into the QiangHua table.
			Which = which;
			int adsState = IxlatorIAPSDK.ifSucFetchIncentivizedVideoWithPlacement("VideoAdsName");
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				adsState = 0;
			}
			if (adsState == 1)
			{
				SingleClass<GameInit>.Instance.IsQiangHuaCanPlayAds = false;
				fightMgr.ShowShopScroll();
				SDKCallBack.Instance.OnBackVideoAdsFinish = FinishVideoAds;
				SDKCallBack.Instance.OnBackVideoAdsClose = QiangHua;
				IxlatorIAPSDK.showIncentivizedVideoWithPlacement("VideoAdsName");
			}
			break;
		}
		case 1:
		{
			// Store info is requested once more if it is missing. If there is still none, nothing
			// happens.
			if (!SDKCallBack.Instance.IsHadStoreInfo)
			{
				SDKCallBack.Instance.InitAgain();
			}
			if (!SDKCallBack.Instance.IsHadStoreInfo)
			{
				break;
			}
			if (giveType == 3)
			{
				// An offline purchase attempt plays state 0 on the button and returns it to state
				// 1 after 3 s through the coroutine started by name.
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					fightMgr.PlayShopButtonAnimation(which, 0);
					StartCoroutine("StopShopButtonAnimation", which);
					break;
				}
				// The previous purchase's button returns to state 1 before this one starts.
				// CurBuyId records this entry so the callbacks credit it.
				fightMgr.PlayShopButtonAnimation((int)SDKCallBack.Instance.CurBuyId, 1);
				fightMgr.PlayShopButtonAnimation(which, 0);
				SDKCallBack.Instance.CurBuyId = (ShopListType)which;
				Debug.Log("Buy:调用购买：" + SingleClass<GameInit>.Instance.ShopLieBiao[which]);
				// With IsBoss set, or with buying switched off, the diamonds are credited at once
				// without the store. Only IsOpenBuy goes through SDKCallBack.Buy and waits for
				// IxlatorBackBuy_Android.
				if (SingleClass<GameInit>.Instance.IsBoss)
				{
					Debug.Log("Buy:编辑器购买钻石直接成功");
					float buyNeed = shopDate.TheShopDates[which].BuyNeed;
					int giveValue = (int)shopDate.TheShopDates[which].GiveVale;
					SingleClass<Player>.Instance.Diam += giveValue;
					SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Diam", 0.ToString(), SingleClass<Player>.Instance.Diam.ToString());
					if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
					{
						PlayerPrefs.SetInt("BuyDiamWhich", (int)SDKCallBack.Instance.CurBuyId);
					}
					fightMgr.ChangeDiamUi();
					fightMgr.ShowShopScroll();
					fightMgr.PlayShopButtonAnimation(which, 1);
				}
				else if (SingleClass<GameInit>.Instance.IsOpenBuy)
				{
					SDKCallBack.Instance.OnBackBuy = IxlatorBackBuy_Android;
					SDKCallBack.Instance.Buy(SingleClass<GameInit>.Instance.ShopLieBiao[which], SDKCallBack.Instance.GetBuyIdType((ShopListType)which));
					Debug.Log("Buy:调用购买钻石：" + (ShopListType)which);
				}
				else
				{
					Debug.Log("Buy:当前购买功能没开");
					float buyNeed2 = shopDate.TheShopDates[which].BuyNeed;
					int giveValue2 = (int)shopDate.TheShopDates[which].GiveVale;
					SingleClass<Player>.Instance.Diam += giveValue2;
					SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Diam", 0.ToString(), SingleClass<Player>.Instance.Diam.ToString());
					if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
					{
						PlayerPrefs.SetInt("BuyDiamWhich", (int)SDKCallBack.Instance.CurBuyId);
					}
					fightMgr.ChangeDiamUi();
					fightMgr.ShowShopScroll();
					fightMgr.PlayShopButtonAnimation(which, 1);
				}
			}
			else if (giveType == 7)
			{
				fightMgr.PlayShopButtonAnimation((int)SDKCallBack.Instance.CurBuyId, 1);
				fightMgr.PlayShopButtonAnimation(which, 0);
				SDKCallBack.Instance.CurBuyId = (ShopListType)which;
				if (SingleClass<GameInit>.Instance.IsOpenBuy)
				{
					Debug.Log("Buy:调用购买去除广告：" + (ShopListType)which);
					SDKCallBack.Instance.OnBackBuy = IxlatorBackBuy_Android;
					SDKCallBack.Instance.Buy(SingleClass<GameInit>.Instance.ShopLieBiao[which], SDKCallBack.Instance.GetBuyIdType((ShopListType)which));
				}
				else
				{
					Debug.Log("Buy:购买功能没有开，直接购买成功");
					// NoAds 0 becomes 1, is saved and the banner is removed. If it is already 1,
					// only the banner is removed again.
					if ((int)SingleClass<Player>.Instance.NoAds == 0)
					{
						float buyNeed3 = shopDate.TheShopDates[which].BuyNeed;
						SingleClass<Player>.Instance.NoAds = 1;
						SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "NoAds", 0.ToString(), 1.ToString());
						fightMgr.ShowShopScroll();
						IxlatorIAPSDK.removeBanner();
					}
					else if ((int)SingleClass<Player>.Instance.NoAds == 1)
					{
						IxlatorIAPSDK.removeBanner();
					}
					fightMgr.PlayShopButtonAnimation(which, 1);
				}
			}
			break;
		}
		case 2:
		{
			int needDiam = (int)shopDate.TheShopDates[which].BuyNeed;
			int giveVale = (int)shopDate.TheShopDates[which].GiveVale;
			int curDiam = SingleClass<Player>.Instance.Diam;
			// Without enough diamonds, the shop panel is only refreshed.
			if (curDiam < needDiam)
			{
				fightMgr.ShowShopScroll();
				break;
			}
			SingleClass<Player>.Instance.Diam -= needDiam;
			SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Diam", 0.ToString(), SingleClass<Player>.Instance.Diam.ToString());
			fightMgr.ChangeDiamUi();
			// The first diamond purchase sends analytics once. The event label shifts the index by
			// 3 or 4, depending on NoAds.
			if (SingleClass<GameInit>.Instance.IsOpenAnalytics && !PlayerPrefs.HasKey("IsFirstBuyDiam"))
			{
				PlayerPrefs.SetInt("IsFirstBuyDiam", 1);
				if ((int)SingleClass<Player>.Instance.NoAds == 1)
				{
					MonoSingleton<Analytics>.Instance().SendEvent(3, 0, which - 3);
				}
				else
				{
					MonoSingleton<Analytics>.Instance().SendEvent(3, 0, which - 4);
				}
				MonoSingleton<Analytics>.Instance().SendEvent(3, 1, -1);
			}
			switch (giveType)
			{
			case 4:
				// Here give type 4 entries map to Forever slots by an offset of 4, not the offset
				// of 6 used in the boost panel.
				SingleClass<Player>.Instance.Forever[which - 4] += giveVale;
				SingleClass<Player>.Instance.InitAllBeishu();
				SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Forever", 0.ToString(), SingleClass<DrunkerFun>.Instance.IntArrayToString(SingleClass<Player>.Instance.Forever));
				fightMgr.ChangeTotleBeiShuUi();
				fightMgr.ChangeBottomDpsValueUi();
				break;
			case 5:
			{
				// The gold grant is built from the current stage HP passed through
				// Chen(GuaJiBiLi). The DPS is added after Chen(GuaJiDpsBiLi), with a floor taken
				// from a fixed BigDate string. The total then goes through Chen with GiveVale *
				// 60; for example, a GiveVale of 5 passes 300.
				BigDate offlineGold = new BigDate();
				offlineGold.SetBigDate(SingleClass<GkJson>.Instance.CurGkHpBig.bigDate);
				offlineGold.Chen(SingleClass<GameInit>.Instance.GuaJiBiLi);
				BigDate dpsDate = new BigDate();
				BigDate minDps = new BigDate();
				minDps.SetBigDate("75M");
				if (SingleClass<Player>.Instance.Dps.ChaZhi(minDps.bigDate) == -1)
				{
					dpsDate.SetBigDate(minDps.bigDate);
				}
				else
				{
					dpsDate.SetBigDate(SingleClass<Player>.Instance.Dps.bigDate);
				}
				offlineGold.Add(dpsDate.Chen(SingleClass<GameInit>.Instance.GuaJiDpsBiLi));
				offlineGold.Chen(SingleClass<ShopJson>.Instance.shopDate.TheShopDates[which].GiveVale * 60f);
				SingleClass<Player>.Instance.Gold.Add(offlineGold.bigDate);
				SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Gold", 0.ToString(), SingleClass<Player>.Instance.Gold.getbigDateS());
				fightMgr.ChangeTopGoldUi();
				break;
			}
			}
			fightMgr.ShowShopScroll();
			break;
		}
		}
	}

	/// <summary>
	/// Setting panel. Any button sends an analytics label, 1 when music is not playing and 0
	/// otherwise. Button 1 flips IsHvaeMusic between 0 and 1 (1 - 1 = 0, 1 - 0 = 1), saves it and
	/// toggles playback.
	/// </summary>
	private void SetScrollButtonClick(int which)
	{
		if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
		{
			int label = 0;
			label = ((!SingleClass<MusicMgr>.Instance.IsPlay) ? 1 : 0);
			MonoSingleton<Analytics>.Instance().SendEvent(0, 3, label);
		}
		if (which == 1)
		{
			SingleClass<Player>.Instance.IsHvaeMusic = 1 - SingleClass<Player>.Instance.IsHvaeMusic;
			SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "IsHaveMusic", 0.ToString(), SingleClass<Player>.Instance.IsHvaeMusic.ToString());
			SingleClass<MusicMgr>.Instance.OnOff();
			fightMgr.ChangeSetMusicButton(SingleClass<Player>.Instance.IsHvaeMusic);
		}
	}

	private void backBuySucc()
	{
	}

	private void backBuyFail()
	{
	}

	/// <summary>
	/// iOS restore callback. It acts only when success is nonzero, isRestore is 1 and the id
	/// matches ShopLieBiao[0], and then sets NoAds as a purchase would. Other restores are ignored.
	/// </summary>
	private void IxlatorBackRestore_Ios(string purchaseid, int ifpurchase_success, int isRestore)
	{
		Debug.Log("buy:" + purchaseid + ifpurchase_success + isRestore);
		if (ifpurchase_success != 0)
		{
			if (isRestore == 1)
			{
				Debug.Log("Buy:获取非消耗型：" + purchaseid + " 已购买调用，进行恢复");
				ShopDate shopDate = SingleClass<ShopJson>.Instance.shopDate;
				if (purchaseid == SingleClass<GameInit>.Instance.ShopLieBiao[0])
				{
					if ((int)SingleClass<Player>.Instance.NoAds == 0)
					{
						SingleClass<Player>.Instance.NoAds = 1;
						SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "NoAds", 0.ToString(), 1.ToString());
						fightMgr.ShowShopScroll();
						IxlatorIAPSDK.removeBanner();
					}
					else if ((int)SingleClass<Player>.Instance.NoAds == 1)
					{
						IxlatorIAPSDK.removeBanner();
					}
				}
			}
		}
	}

	/// <summary>
	/// iOS purchase callback; restores return early. On success 1, the ShopLieBiao[0] product sets
	/// NoAds, and any other product credits the GiveVale of the shop entry at CurBuyId, not one
	/// looked up from purchaseid. Success 0 only resets the button animation, and other values do
	/// nothing.
	/// </summary>
	private void IxlatorBackBuy_Ios(string purchaseid, int ifpurchase_success, int isRestore)
	{
		Debug.Log("Buy： In IxlatorBackBuy" + purchaseid + ifpurchase_success + isRestore);
		if (isRestore == 1)
		{
			return;
		}
		if (isRestore == 0)
		{
			if (ifpurchase_success == 1)
			{
				Debug.Log("玩家主动购买：" + purchaseid + " 成功。");
				ShopDate shopDate = SingleClass<ShopJson>.Instance.shopDate;
				if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
				{
					int payTimes = PlayerPrefs.GetInt("PayTimes");
					payTimes++;
					PlayerPrefs.SetInt("PayTimes", payTimes);
					MonoSingleton<Analytics>.Instance().SendEvent(3, 2, -1);
				}
				if (purchaseid == SingleClass<GameInit>.Instance.ShopLieBiao[0])
				{
					fightMgr.PlayShopButtonAnimation(0, 1);
					if ((int)SingleClass<Player>.Instance.NoAds == 0)
					{
						SingleClass<Player>.Instance.NoAds = 1;
						SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "NoAds", 0.ToString(), 1.ToString());
						fightMgr.ShowShopScroll();
						IxlatorIAPSDK.removeBanner();
					}
					else if ((int)SingleClass<Player>.Instance.NoAds == 1)
					{
						IxlatorIAPSDK.removeBanner();
					}
				}
				else
				{
					Debug.Log("玩家主动购买：" + purchaseid + " 成功。");
					fightMgr.PlayShopButtonAnimation((int)SDKCallBack.Instance.CurBuyId, 1);
					int giveVale = (int)shopDate.TheShopDates[(int)SDKCallBack.Instance.CurBuyId].GiveVale;
					SingleClass<Player>.Instance.Diam += giveVale;
					SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Diam", 0.ToString(), SingleClass<Player>.Instance.Diam.ToString());
					if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
					{
						PlayerPrefs.SetInt("BuyDiamWhich", (int)SDKCallBack.Instance.CurBuyId);
					}
					fightMgr.ChangeDiamUi();
					fightMgr.ShowShopScroll();
				}
			}
			else if (ifpurchase_success == 0)
			{
				Debug.Log("Buy:玩家主动购买：" + purchaseid + " 失败。");
				fightMgr.PlayShopButtonAnimation((int)SDKCallBack.Instance.CurBuyId, 1);
			}
		}
	}

	/// <summary>
	/// Android purchase callback. The string must split on ":::::" into exactly 6 non-empty parts;
	/// for example, "id:::::1:::::a:::::b:::::c:::::0" gives result 1 and restore 0.
	/// RemoveEmptyEntries drops empty fields, and any other count is ignored without resetting the
	/// button.
	/// </summary>
	private void IxlatorBackBuy_Android(string retstr)
	{
		Debug.Log("------------" + retstr);
		string[] separator = new string[1] { ":::::" };
		string[] array = retstr.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
		if (array != null && array.Length == 6)
		{
			int idIndex = 0;
			int resultIndex = idIndex + 1;
			int field2Index = idIndex + 2;
			int field3Index = idIndex + 3;
			int field4Index = idIndex + 4;
			int restoreIndex = idIndex + 5;
			string purchaseId = array[idIndex];
			string resultText = array[resultIndex];
			string field2 = array[field2Index];
			string field3 = array[field3Index];
			string field4 = array[field4Index];
			string restoreText = array[restoreIndex];
			int purchaseResult = 0;
			// An unparsable result or restore field logs an error and resets the button animation.
			if (!int.TryParse(resultText, out purchaseResult))
			{
				Debug.LogError("Invalid params on [purchaseCallBack]:" + retstr);
				fightMgr.PlayShopButtonAnimation((int)SDKCallBack.Instance.CurBuyId, 1);
				return;
			}
			int restoreFlag = 0;
			if (!int.TryParse(restoreText, out restoreFlag))
			{
				Debug.LogError("Invalid params on [purchaseCallBack]:" + retstr);
				fightMgr.PlayShopButtonAnimation((int)SDKCallBack.Instance.CurBuyId, 1);
			}
			else
			{
				// Restore callbacks, marked by a nonzero flag, return without crediting anything.
				if (restoreFlag != 0)
				{
					return;
				}
				if (string.IsNullOrEmpty(purchaseId))
				{
					Debug.Log("Buy:玩家主动购买：" + purchaseId + " 失败。");
					fightMgr.PlayShopButtonAnimation((int)SDKCallBack.Instance.CurBuyId, 1);
					return;
				}
				// Only result 1 counts as success; any other number resets the animation. A
				// success credits the purchase as the iOS path does, with an extra TenJin event
				// when that is enabled.
				bool isSuccess = purchaseResult == 1;
				if (isSuccess)
				{
					if (SingleClass<GameInit>.Instance.IsOpenTenJin)
					{
						MonoSingleton<TenJin>.Instance().SendEvent(1, (int)SDKCallBack.Instance.CurBuyId);
					}
					if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
					{
						int payTimes = PlayerPrefs.GetInt("PayTimes");
						payTimes++;
						PlayerPrefs.SetInt("PayTimes", payTimes);
						MonoSingleton<Analytics>.Instance().SendEvent(3, 2, -1);
					}
					Debug.Log("玩家主动购买：" + purchaseId + " 成功。");
					ShopDate shopDate = SingleClass<ShopJson>.Instance.shopDate;
					if (purchaseId == SingleClass<GameInit>.Instance.ShopLieBiao[0])
					{
						fightMgr.PlayShopButtonAnimation(0, 1);
						if ((int)SingleClass<Player>.Instance.NoAds == 0)
						{
							SingleClass<Player>.Instance.NoAds = 1;
							SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "NoAds", 0.ToString(), 1.ToString());
							fightMgr.ShowShopScroll();
							IxlatorIAPSDK.removeBanner();
						}
						else if ((int)SingleClass<Player>.Instance.NoAds == 1)
						{
							IxlatorIAPSDK.removeBanner();
						}
					}
					else
					{
						Debug.Log("玩家主动购买：" + purchaseId + " 成功。");
						fightMgr.PlayShopButtonAnimation((int)SDKCallBack.Instance.CurBuyId, 1);
						int giveVale = (int)shopDate.TheShopDates[(int)SDKCallBack.Instance.CurBuyId].GiveVale;
						SingleClass<Player>.Instance.Diam += giveVale;
						SingleClass<PlayerPrefsMgr>.Instance.UpdateWhichString(DatetTableType.User.ToString(), "Diam", 0.ToString(), SingleClass<Player>.Instance.Diam.ToString());
						if (SingleClass<GameInit>.Instance.IsOpenAnalytics)
						{
							PlayerPrefs.SetInt("BuyDiamWhich", (int)SDKCallBack.Instance.CurBuyId);
						}
						fightMgr.ChangeDiamUi();
						fightMgr.ShowShopScroll();
					}
				}
				else
				{
					Debug.Log("Buy:玩家主动购买：" + purchaseId + " 失败。");
					fightMgr.PlayShopButtonAnimation((int)SDKCallBack.Instance.CurBuyId, 1);
				}
			}
		}
	}
}
