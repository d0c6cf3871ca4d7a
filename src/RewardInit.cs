/*
 * Runs a reward draw screen. It loads gem and draw-count state from StaticInfo.Profile into static
 * caches, shows the draw cost, coins and gem labels, and spawns the guide, buy prompt, treasure
 * chest and reward panel objects. A draw runs CreateTreasure, then CreateOpenTreasure, RewardTip
 * (which grants the prize through RewardGoods) and DestroyOpenTreasure. Update removes the open
 * chest once its animation ends. Each overlay switches LHJCamera off while it is up and back on
 * when it is removed. UpdateRewardCount resets the draw counter once per calendar day and is
 * called by Update every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardInit : MonoBehaviour 
{
	public GameObject parent;
	public AudioClip[] audioClips;
	public SpriteText rewardTipText;
	public SpriteText moneyText;
	public GameObject star;
	/// <summary>
	/// Star objects spawned for the current reward panel; DestroyOpenTreasure destroys them and
	/// clears the list.
	/// </summary>
	List<GameObject> curStar;
	public GameObject treasure;
	public GameObject treasureOpen;
	public GameObject treasureEffect1;
	public GameObject tipPanel;
	public GameObject guideTipPanel;
	private GameObject curTreasure;	
	private GameObject curTreasureOpen;
	private GameObject curTreasureEffect1;
	private GameObject curTipPanel;
	/// <summary>
	/// Set by DestroyOpenTreasure when the open clip starts; Update clears it and destroys
	/// curTreasureOpen once the clip has stopped.
	/// </summary>
	private bool isPlayTreasureOpenAni = false;
	public SpriteText[] gemNumsText;
	public GameObject buyTip;
	private GameObject curBuyTip;
	public GameObject guideTip;
	/// <summary>
	/// Non-null means the guide overlay is on screen, which CreateGuide, DestroyGuide and
	/// DestroyOpenTreasure all test.
	/// </summary>
	public GameObject curGuideTip;
	public GameObject LHJCamera;
	public RewardEvent rewardEvent;
	public SpriteText rewardFont;
	
	/// <summary>
	/// Static, so these counts are shared by every instance of the class; SetGemData fills them
	/// from the profile and SetGemCount writes them back.
	/// </summary>
	public static int[] gemsCount = { 10 ,10, 10, 5, 10, 99};//0:绿1:红2:蓝3:黑4:紫5:黄
	/// <summary>
	/// Number of draws done today; it indexes rewardUseMoney and rewardStarLevel, so it must stay
	/// within 0 to 11.
	/// </summary>
	public static int curRewardCount = 0;
	/// <summary>
	/// Coin cost per draw index: the first draw of the day is free and each later one doubles, e.g.
	/// index 3 costs 400.
	/// </summary>
	public static int[] rewardUseMoney = {0, 100, 200, 400, 800, 1600, 3200, 6400, 12800, 25600, 51200, 102400};
	/// <summary>
	/// Star tier per draw index; the tier picks the prize table in RewardGoods and the star count
	/// in RewardTip, e.g. draws 6 and 7 are tier 3.
	/// </summary>
	private static int[] rewardStarLevel = {1,1,1,2,2,2,3,3,4,4,5,5};
	private int randId;
	/// <summary>
	/// Starts at -1 so that the first Update with a profile writes the coin label.
	/// </summary>
	private int lastMoney = -1;

	/// <summary>
	/// X of the first star, indexed by star tier (entry 0 is never reached because tiers start at
	/// 1); with stars 3 apart each row is centred, e.g. tier 3 gives -3, 0 and 3.
	/// </summary>
	private float[] rewardStarPosX = {0,0,-1.5f,-3,-4.5f,-6};
	void Start()
	{
		curStar = new List<GameObject>();
		if(StaticInfo.Profile != null)
		{
			// During the guided draw every stone count is set to 6 before the cache is filled from
			// the profile.
			if(StaticInfo.isGuideReward != false)
			{
				StaticInfo.Profile.BlackStone = 6;
				StaticInfo.Profile.BlueStone = 6;
				StaticInfo.Profile.RedStone = 6;
				StaticInfo.Profile.YellowStone = 6;
				StaticInfo.Profile.GreenStone = 6;
				StaticInfo.Profile.PurpleStone = 6;
			}
			gemsCount[0] = StaticInfo.Profile.GreenStone;
			gemsCount[1] = StaticInfo.Profile.RedStone;
			gemsCount[2] = StaticInfo.Profile.BlueStone;
			gemsCount[3] = StaticInfo.Profile.BlackStone;
			gemsCount[4] = StaticInfo.Profile.PurpleStone;
			gemsCount[5] = StaticInfo.Profile.YellowStone;
			// Players without the purchased game have their daily count reset to 0 and saved on
			// every entry, so their next draw is free.
			if(StaticInfo.Profile.isBuyGame == false)
			{
				curRewardCount = 0;
				StaticInfo.Profile.EveryDayRewardCount = 0;
				FileOperation.SaveProfile();
			}
			curRewardCount = StaticInfo.Profile.EveryDayRewardCount;
		}
		// Labels are drawn from the values loaded above; the rollover check that follows may reset
		// the count and redraw the cost text.
		ResetRewardFont();
		UpdateGemNum();
		UpdateRewardCount();
		CreateGuide();
		rewardTipText.Text = "有机会获取尊贵大礼包";
	}

	public void ResetRewardFont()
	{
		// Draw 0 is free; otherwise the cost comes from rewardUseMoney, e.g. a count of 2 shows
		// 200 coins.
		if(curRewardCount == 0)
		{
			rewardFont.Text = "抽奖免费";
		}
		else
		{
			rewardFont.Text = "抽奖需要" + rewardUseMoney[curRewardCount] + "金币";
		}
	}

	public void CreateGuide()
	{
		// The guard keeps repeated calls from stacking more than one guide overlay.
		if(curGuideTip == null)
		{
			curGuideTip = (GameObject)Instantiate(guideTip);
			curGuideTip.transform.position = new Vector3(0,0,-2);
			curGuideTip.transform.parent = parent.transform;
			SpriteText font = curGuideTip.transform.FindChild("Font1").GetComponent<SpriteText>();
			font.Text = "有机会获得尊贵礼包";
			font = curGuideTip.transform.FindChild("Font2").GetComponent<SpriteText>();
			font.Text = "有机会获得尊贵礼包";
			LHJCamera.SetActiveRecursively(false);
		}
	}
	
	public void DestroyGuide()
	{
		if(curGuideTip != null)
		{
			Destroy(curGuideTip);
			curGuideTip = null;
			LHJCamera.SetActiveRecursively(true);
		}
	}
	
	void Update()
	{
		if(curTreasureEffect1 != null)
		{
			// Spins the glow effect one degree per frame around z.
			curTreasureEffect1.transform.Rotate(0,0,1);
		}

		if(StaticInfo.Profile != null)
		{
			// Rewrites the label only when the coin value differs from the last one shown.
			if(lastMoney != StaticInfo.Profile.Coins)
			{
				moneyText.Text = StaticInfo.Profile.Coins.ToString();
				lastMoney = StaticInfo.Profile.Coins;
			}
		}

		// curTreasureOpen stays alive until its TreasureOpen clip finishes, and it is destroyed
		// here.
		if(isPlayTreasureOpenAni == true && curTreasureOpen.animation.IsPlaying("TreasureOpen") == false)
		{
			Destroy(curTreasureOpen);
			curTreasureOpen = null;
			isPlayTreasureOpenAni = false;
		}
		// Runs the day-rollover check every frame, so the count resets even while the screen stays
		// open.
		UpdateRewardCount();
	}

	public void CreateBuyTip(int money, bool isTipMoney)
	{
		// Only one buy prompt exists at a time, and the guide overlay is removed before it
		// appears.
		if(curBuyTip == null)
		{
			DestroyGuide();
			curBuyTip = (GameObject)Instantiate(buyTip);
			curBuyTip.transform.position = new Vector3(0,0,5);
			GameObject childWindow = curBuyTip.transform.GetChild(0).gameObject;
			SpriteText buyLanguage = childWindow.transform.FindChild("Select_BuyLanguage").GetComponent<SpriteText>();
			UIButton yes = childWindow.transform.FindChild("Select_Yes").GetComponent<UIButton>();
			// The Yes and No buttons call EZBuyTipYes and EZBuyTipNo on rewardEvent by method
			// name.
			yes.scriptWithMethodToInvoke = rewardEvent;
			yes.methodToInvoke = "EZBuyTipYes";
			UIButton no = childWindow.transform.FindChild("Select_No").GetComponent<UIButton>();
			no.scriptWithMethodToInvoke = rewardEvent;
			no.methodToInvoke = "EZBuyTipNo";
			// isTipMoney picks the message about too few coins; otherwise the message about too
			// few gems is shown.
			if(isTipMoney == true)
			{
				buyLanguage.Text = "金币不足     是否进入商城购买";
			}
			else
			{
				buyLanguage.Text = "宝石不足     是否进入商城购买";
			}
			LHJCamera.SetActiveRecursively(false);
		}
	}
	
	public void DestroyBuyTip()
	{
		if(curBuyTip != null)
		{
			Destroy(curBuyTip);
			curBuyTip = null;
			LHJCamera.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// TomorrowDay holds the day of month after the last reset. A reset happens when today reaches
	/// it, or when today is more than one below it, which catches a month wrap. With TomorrowDay
	/// 31, day 30 keeps the count, while day 1 resets it and sets TomorrowDay to 2.
	/// </summary>
	public void UpdateRewardCount()
	{
		if(StaticInfo.Profile != null)
		{
			System.DateTime nowTime = System.DateTime.Now;
			if(nowTime.Day >= StaticInfo.Profile.TomorrowDay || 
			   nowTime.Day < StaticInfo.Profile.TomorrowDay - 1)
			{
				StaticInfo.Profile.TomorrowDay = nowTime.Day;
				StaticInfo.Profile.TomorrowDay ++;
				EverydayResetRewardCount();
			}
		}
	}

	/// <summary>
	/// Hides the camera and spawns the closed chest, whose button calls EZTreasure on btnScript. It
	/// also spawns the glow that Update rotates.
	/// </summary>
	public void CreateTreasure(MonoBehaviour btnScript)
	{
		LHJCamera.SetActiveRecursively(false);
		curTreasure = (GameObject)Instantiate(treasure);
		UIButton btn = curTreasure.GetComponent<UIButton>();
		btn.scriptWithMethodToInvoke = btnScript;
		btn.methodToInvoke = "EZTreasure";
		curTreasureEffect1 = (GameObject)Instantiate(treasureEffect1);
	}
	
	public void DestroyTreasure()
	{
		if(curTreasure != null)
		{
			Destroy(curTreasure);
			curTreasure = null;
		}
	}

	/// <summary>
	/// Spawns the open chest, whose button calls EZTreasureOpen on btnScript; it must exist before
	/// DestroyOpenTreasure, which plays its clip.
	/// </summary>
	public void CreateOpenTreasure(MonoBehaviour btnScript)
	{
		curTreasureOpen = (GameObject)Instantiate(treasureOpen);
		UIButton btn = curTreasureOpen.GetComponent<UIButton>();
		btn.scriptWithMethodToInvoke = btnScript;
		btn.methodToInvoke = "EZTreasureOpen";
	}
	
	public void DestroyOpenTreasure()
	{
		// The camera stays hidden while the guide overlay is still up.
		if(curGuideTip != null)
		{
			LHJCamera.SetActiveRecursively(false);
		}
		else
		{
			LHJCamera.SetActiveRecursively(true);
		}
		Destroy(curTreasureEffect1);
		curTreasureEffect1 = null;
		// The open chest is not destroyed here; Update destroys it once this clip stops playing.
		curTreasureOpen.animation.Play("TreasureOpen");
		isPlayTreasureOpenAni = true;
		Destroy(curTipPanel);
		curTipPanel = null;
		// Removes the stars spawned by RewardTip or GuideRewardTip.
		for(int i = 0; i < curStar.Count; i++)
		{
			Destroy(curStar[i]);
		}
		curStar.Clear();
	}

	public void RewardTip()
	{
		// Builds the prize panel for the current draw tier and then grants the prize through
		// RewardGoods, which also fills in the panel text.
		curTipPanel = (GameObject)Instantiate(tipPanel);
		curTipPanel.transform.position = new Vector3(0,0,-5);
		curTipPanel.transform.localScale = new Vector3(0,0,0);
		// Spawns one star per tier level; for example, tier 2 places two stars at x -1.5 and 1.5
		// relative to the panel.
		for(int i = 0; i < rewardStarLevel[curRewardCount]; i++)
		{
			GameObject tempstar = (GameObject)Instantiate(star);
			tempstar.name = "Star" + (i + 1);
			tempstar.transform.localPosition = curTipPanel.transform.position + new Vector3(rewardStarPosX[rewardStarLevel[curRewardCount]] + i * 3,-3,-0.1f);
			curStar.Add(tempstar);
		}
		RewardGoods();
	}

	/// <summary>
	/// Guided variant: it always places five stars from x -6 to 6 and grants no prize itself.
	/// </summary>
	public void GuideRewardTip()
	{
		curTipPanel = (GameObject)Instantiate(guideTipPanel);
		curTipPanel.transform.position = new Vector3(0,0,-5);
		curTipPanel.transform.localScale = new Vector3(0,0,0);
		for(int i = 0; i < 5; i++)
		{
			GameObject tempstar = (GameObject)Instantiate(star);
			tempstar.name = "Star" + (i + 1);
			tempstar.transform.localPosition = curTipPanel.transform.position + new Vector3(-6 + i * 3,-3,-0.1f);
			curStar.Add(tempstar);
		}
	}

	/// <summary>
	/// Type 0 shows coins, 1 gems and 2 rocket ejectors. The matching child among the first three
	/// gets alpha 1, the others and child 3 get alpha 0, and any other type leaves the panel
	/// unchanged.
	/// </summary>
	public void RewardLanguage(int type, int count)
	{
		if(curTipPanel == null)
		{
			return;
		}
		SpriteText font = curTipPanel.transform.FindChild("TipFont").GetComponent<SpriteText>();
		switch(type)
		{
		case 0:
			font.Text = "金币+" + count.ToString();
			curTipPanel.transform.GetChild(0).renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
			curTipPanel.transform.GetChild(1).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			curTipPanel.transform.GetChild(2).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			curTipPanel.transform.GetChild(3).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			break;
		case 1:
			font.Text = "宝石x" + count.ToString();
			curTipPanel.transform.GetChild(0).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			curTipPanel.transform.GetChild(1).renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
			curTipPanel.transform.GetChild(2).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			curTipPanel.transform.GetChild(3).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			break;
		case 2:
			font.Text = "火箭喷射+" + count.ToString();
			curTipPanel.transform.GetChild(0).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			curTipPanel.transform.GetChild(1).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			curTipPanel.transform.GetChild(2).renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
			curTipPanel.transform.GetChild(3).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			break;
		}
	}

	/// <summary>
	/// Picks the prize table from the current tier. Random.Range with ints excludes the upper
	/// bound, so tiers 1 to 3 have six equally likely outcomes, tier 4 five and tier 5 four. Coins
	/// and rocket counts go straight into the profile, while gem prizes add stones one at a time
	/// and then call SetGemData to resync the cache and labels.
	/// </summary>
	private void RewardGoods()
	{
		if(StaticInfo.Profile == null)
		{
			return;
		}
		switch(rewardStarLevel[curRewardCount])
		{
		case 1:
			randId = Random.Range(0,6);
			if(randId == 0)
			{
				StaticInfo.Profile.Coins += 99;
				RewardLanguage(0,99);
			}
			else if(randId == 1)
			{
				StaticInfo.Profile.Coins += 299;
				RewardLanguage(0,299);
			}
			else if(randId == 2)
			{
				// Each RandomAddGem call picks its own colour, so a multi-gem prize may land on
				// one colour or several.
				RandomAddGem();
				SetGemData();
				RewardLanguage(1,1);
			}
			else if(randId == 3)
			{
				RandomAddGem();
				RandomAddGem();
				SetGemData();
				RewardLanguage(1,2);
			}
			else if(randId == 4)
			{
				RandomAddGem();
				RandomAddGem();
				RandomAddGem();
				SetGemData();
				RewardLanguage(1,3);
			}
			else if(randId == 5)
			{
				StaticInfo.Profile.RocketEjectorCount += 1;
				RewardLanguage(2,1);
			}
			break;
		case 2:
			randId = Random.Range(0,6);
			if(randId == 0)
			{
				StaticInfo.Profile.Coins += 555;
				RewardLanguage(0,555);
			}
			else if(randId == 1)
			{
				StaticInfo.Profile.Coins += 888;
				RewardLanguage(0,888);
			}
			else if(randId == 2)
			{
				StaticInfo.Profile.Coins += 1300;
				RewardLanguage(0,1300);
			}
			else if(randId == 3)
			{
				for(int i = 0; i < 6; i++)
				{
					RandomAddGem();
				}
				SetGemData();
				RewardLanguage(1,6);
			}
			else if(randId == 4)
			{
				StaticInfo.Profile.RocketEjectorCount += 1;
				RewardLanguage(2,1);
			}
			else if(randId == 5)
			{
				StaticInfo.Profile.RocketEjectorCount += 2;
				RewardLanguage(2,2);
			}
			break;
		case 3:
			randId = Random.Range(0,6);
			if(randId == 0)
			{
				StaticInfo.Profile.Coins += 3000;
				RewardLanguage(0,3000);
			}
			else if(randId == 1)
			{
				StaticInfo.Profile.Coins += 5000;
				RewardLanguage(0,5000);
			}
			else if(randId == 2)
			{
				for(int i = 0; i < 12; i++)
				{
					RandomAddGem();
				}
				SetGemData();
				RewardLanguage(1,12);
			}
			else if(randId == 3)
			{
				for(int i = 0; i < 24; i++)
				{
					RandomAddGem();
				}
				SetGemData();
				RewardLanguage(1,24);
			}
			else if(randId == 4)
			{
				StaticInfo.Profile.RocketEjectorCount += 3;
				RewardLanguage(2,3);
			}
			else if(randId == 5)
			{
				StaticInfo.Profile.RocketEjectorCount += 6;
				RewardLanguage(2,6);
			}
			break;
		case 4:
			randId = Random.Range(0,5);
			if(randId == 0)
			{
				StaticInfo.Profile.Coins += 8888;
				RewardLanguage(0,8888);
			}
			else if(randId == 1)
			{
				StaticInfo.Profile.Coins += 7777;
				RewardLanguage(0,7777);
			}
			else if(randId == 2)
			{
				for(int i = 0; i < 30; i++)
				{
					RandomAddGem();
				}
				SetGemData();
				RewardLanguage(1,30);
			}
			else if(randId == 3)
			{
				StaticInfo.Profile.RocketEjectorCount += 5;
				RewardLanguage(2,5);
			}
			else if(randId == 4)
			{
				StaticInfo.Profile.RocketEjectorCount += 10;
				RewardLanguage(2,10);
			}
			break;
		case 5:
			randId = Random.Range(0,4);
			if(randId == 0)
			{
				StaticInfo.Profile.Coins += 20000;
				RewardLanguage(0,20000);
			}
			else if(randId == 1)
			{
				for(int i = 0; i < 60; i++)
				{
					RandomAddGem();
				}
				SetGemData();
				RewardLanguage(1,60);
			}
			else if(randId == 2)
			{
				StaticInfo.Profile.RocketEjectorCount += 12;
				RewardLanguage(2,12);
			}
			else if(randId == 3)
			{
				StaticInfo.Profile.RocketEjectorCount += 20;
				RewardLanguage(2,20);
			}
			break;
		default:
			break;
		}
		// Saved once, after whichever prize was granted.
		FileOperation.SaveProfile();
	}

	/// <summary>
	/// Adds one stone of a uniformly chosen colour; indices 0 to 5 follow the same order as
	/// gemsCount.
	/// </summary>
	private void RandomAddGem()
	{
		// This local randId hides the field of the same name, so the choice stored by RewardGoods
		// is not overwritten.
		int randId = Random.Range(0,6);
		if(randId == 0)
		{
			StaticInfo.Profile.GreenStone ++;
		}
		else if(randId == 1)
		{
			StaticInfo.Profile.RedStone ++;
		}
		else if(randId == 2)
		{
			StaticInfo.Profile.BlueStone ++;
		}
		else if(randId == 3)
		{
			StaticInfo.Profile.BlackStone ++;
		}
		else if(randId == 4)
		{
			StaticInfo.Profile.PurpleStone ++;
		}
		else if(randId == 5)
		{
			StaticInfo.Profile.YellowStone ++;
		}
	}

	public void UpdateGemNum()
	{
		// Loops over the labels, so gemNumsText must not have more entries than gemsCount's six.
		for(int i = 0; i < gemNumsText.Length; i ++)
		{
			gemNumsText[i].Text = gemsCount[i].ToString();
		}
	}
	/// <summary>
	/// Copies the profile's stones into the cache and redraws the labels; this is the opposite
	/// direction of SetGemCount.
	/// </summary>
	public void SetGemData()
	{
		gemsCount[0] = StaticInfo.Profile.GreenStone;
		gemsCount[1] = StaticInfo.Profile.RedStone;
		gemsCount[2] = StaticInfo.Profile.BlueStone;
		gemsCount[3] = StaticInfo.Profile.BlackStone;
		gemsCount[4] = StaticInfo.Profile.PurpleStone;
		gemsCount[5] = StaticInfo.Profile.YellowStone;
		UpdateGemNum();
	}
	
	/// <summary>
	/// Writes the cached counts back into the profile and saves, so changes made to gemsCount
	/// elsewhere become persistent.
	/// </summary>
	public void SetGemCount()
	{
		if(StaticInfo.Profile != null)
		{
			StaticInfo.Profile.GreenStone = gemsCount[0];
			StaticInfo.Profile.RedStone = gemsCount[1];
			StaticInfo.Profile.BlueStone = gemsCount[2];
			StaticInfo.Profile.BlackStone = gemsCount[3];
			StaticInfo.Profile.PurpleStone = gemsCount[4];
			StaticInfo.Profile.YellowStone = gemsCount[5];
			FileOperation.SaveProfile();
		}
	}

	/// <summary>
	/// Zeroes StaticTalkingData's counter, stored in PlayerPrefs under EverydayRewardCount, and the
	/// profile's draw count. It then saves and restores the free-draw label.
	/// </summary>
	public void EverydayResetRewardCount()
	{
		if(StaticInfo.Profile != null)
		{
			StaticTalkingData.EverydayRewardCount = 0;
			PlayerPrefs.SetInt("EverydayRewardCount", StaticTalkingData.EverydayRewardCount);
			curRewardCount = 0;
			StaticInfo.Profile.EveryDayRewardCount = curRewardCount;
			FileOperation.SaveProfile();
			ResetRewardFont();
		}
	}
}
