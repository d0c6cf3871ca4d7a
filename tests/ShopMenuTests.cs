/*
 * Drives the Cover scene's shop-side screens end to end through the scripted Host. Each test boots
 * through the Loading scene into the screen tree that ShopScreens builds. It then moves between
 * screens by sending EZ messages to the current prefab, tapping named buttons, faking
 * accelerometer shakes and mouse presses, and stepping frames. Results are checked both on the
 * live StaticInfo.Profile and on the copy reloaded from disk by Saved, which tells persisted
 * changes apart from in-memory ones. Refused, Buy, Guide and Reload set up the player's state and
 * screen before the part under test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Player select, garage, shop, RMB shop, reward, ranking, timed pop-ups, story panels.
public class ShopMenuTests : GameTest
{
	/// <summary>
	/// Set by the Cover scene hook in Open and cleared by Reload, so a non-null lp with a current
	/// prefab means the scene has been rebuilt.
	/// </summary>
	LeavePrefabs lp;
	/// <summary>
	/// The screen now shown; tests compare its name with prefab names to know which screen is
	/// active.
	/// </summary>
	GameObject Cur { get { return lp.curPrefabs; } }
	/// <summary>
	/// Reads StaticInfo.Profile on every use, so after Saved restores the static it still gives the
	/// live, in-memory profile.
	/// </summary>
	static PlayerProfile P { get { return StaticInfo.Profile; } }

	// Boots through the Loading scene into the Cover title screen.
	void Open ()
	{
		// Every load of the Cover scene runs this factory, so each return to that scene rebuilds
		// the screens and stores the fresh LeavePrefabs in lp.
		Host.Scenes ["Cover"] = () => lp = ShopScreens.Build ();
		Boot.BuildLoading (new GameObject ("LoadingPrefabs"));
		Assert.True (Host.Until (() => lp != null && Cur != null, 10));
	}
	// Back to the Cover scene's given screen through the loading prefab, as the level and end scenes leave.
	void Reload (int screen)
	{
		UISkip.curScene = screen;
		// Reload always uses loadType 3 to come back to the Cover scene; the story test expects
		// its own exit to set 1.
		LoadingInit.loadType = 3;
		Object.Instantiate (Resources.Load ("UI/Prefabs/LoadingPrefabs"));
		// Clearing lp makes the wait below see only the newly built screens, not those kept from
		// the previous load.
		lp = null;
		Assert.True (Host.Until (() => lp != null && Cur != null, 10));
	}
	/// <summary>
	/// The three frames let the handler's spawned objects and scene switches settle before the test
	/// asserts on them.
	/// </summary>
	void Send (string method) { Cur.SendMessage (method); Host.Frames (3); }
	static void Tap (string path) { GameObject.Find (path).GetComponent<UIButton> ().Tap (); Host.Frames (3); }
	static string Text (string path) { return GameObject.Find (path).GetComponent<SpriteText> ().Text; }
	/// <summary>
	/// Sums all six stone counts, so the tests can compare gem totals without tracking which colour
	/// was paid or won.
	/// </summary>
	static int Gems (PlayerProfile p) { return p.RedStone + p.BlueStone + p.GreenStone + p.BlackStone + p.PurpleStone + p.YellowStone; }
	/// <summary>
	/// LoadProfile replaces StaticInfo.Profile with the disk copy. The live object is put back so
	/// the test carries on against memory, and the loaded copy is returned; each call reads the
	/// file again.
	/// </summary>
	static PlayerProfile Saved ()
	{
		PlayerProfile live = P;
		FileOperation.LoadProfile ();
		PlayerProfile saved = P;
		StaticInfo.Profile = live;
		return saved;
	}
	// A shake of the phone starts a draw; the reels stop and the gems fly until the chest comes.
	static void Draw ()
	{
		// One frame at x = -1 and then a swing to 0.5 gives the shake; the reading rests at zero
		// afterwards.
		Host.SetAcceleration (new Vector3 (-1, 0, 0));
		Host.Frame ();
		Host.SetAcceleration (new Vector3 (0.5f, 0, 0));
		Host.Frames (2);
		Host.SetAcceleration (Vector3.zero);
	}
	/// <summary>
	/// The chest object appears only once the reels and the flying gems have finished, so the wait
	/// allows up to 1000.
	/// </summary>
	static void Chest () { Draw (); Assert.True (Host.Until (() => GameObject.Find ("Treasure(Clone)") != null, 1000)); }
	// On the title screen of a new player: the garage is refused.
	void Refused ()
	{
		Open ();
		Send ("EZBtn3");
		// Before Buy the garage button leaves the cover screen in place.
		Assert.Equal ("CoverPrefabs", Cur.name);
	}
	// The new player's first reward, as the end screen's guide sends him: free draw, chest, guide pages, the offer.
	void Guide ()
	{
		// With this flag set, screen 7 opens in its guide reward mode; the taps below must meet
		// each object in this order, or Find returns null and the test throws.
		StaticInfo.isGuideReward = true;
		Reload (7);
		Chest ();
		foreach (string s in new[] { "Treasure(Clone)", "JFD1(Clone)", "JFD2(Clone)", "TreasureOpen(Clone)" }) Tap (s);
	}
	void TapAt (string frame)
	{
		// The frame's world position is turned into screen coordinates through the carousel's ray
		// camera. The press and release land there, and ten frames let the carousel glide.
		Vector2 p = Cur.GetComponentInChildren<GlideEvent> ().rayCamera.WorldToScreenPoint (GameObject.Find (frame).transform.position);
		Host.SetMouse (true, p);
		Host.Frame ();
		Host.SetMouse (false, p);
		Host.Frames (10);
	}
	const string BuyTip = "SelectPlayerPrefabs/Select_BuyTip(Clone)/Select_BuyTip/";

	[Fact]
	public void PlayerSelectSendsToRMBBuysACarAndChoosesIt ()
	{
		// Saved before boot; the counter later shows 70000, so Buy adds 10000 coins here, as the
		// reward test's 10000 from a new profile also shows.
		SavedProfile (p => p.Coins = 60000);
		Open ();
		Reload (1);
		// Before Buy, the player select button leads to level select instead.
		Send ("EZSelectPlayer");
		Assert.Equal ("SelectLevelPrefabs", Cur.name);
		Buy ();
		Reload (1);
		Send ("EZSelectPlayer");
		Assert.Equal ("SelectPlayerPrefabs", Cur.name);
		// Forty frames let the carousel settle with the owned default car centred.
		Host.Frames (40);
		SelectPlayerInit init = Cur.GetComponentInChildren<SelectPlayerInit> ();
		// Bars are exact float matches of 40/60, 0.4 and 0.5 less 0.01 each; for example max speed
		// reads 0.6667 - 0.01 = 0.6567.
		Assert.Equal (new[] { 40 / 60f, 0.4f, 0.5f }.Select (v => v - 0.01f), new[] { init.sia.maxSpeed1Obj, init.sia.acceleration1Obj, init.sia.carArmor1Obj }.Select (b => b.GetComponent<UIProgressBar> ().Value));
		Assert.Equal ("0", init.st.Text);
		Assert.Equal ("70000", init.moneyTextFont.Text);

		// Frame 0's car costs 97000, more than the 70000 held, so EZUse opens the not-enough-coins
		// prompt. Its Yes opens the RMB shop with pack 7 first in the list.
		TapAt ("playerFrame0");
		Assert.Equal ("97000", init.st.Text);
		Send ("EZUse");
		Assert.Equal ("金币不足    是否进入商城购买", Text (BuyTip + "Select_BuyLanguage"));
		Tap (BuyTip + "Select_Yes");
		Assert.Equal ("RMB_Frame7(Clone)", Cur.transform.Find ("List").GetChild (0).name);

		// Back on the player select, the car at frame 2 costs 50000: 70000 - 50000 leaves 20000.
		Send ("EZSkipSelectPlayer");
		TapAt ("playerFrame2");
		Send ("EZUse");
		Assert.Equal ("是否购买？", Text (BuyTip + "Select_BuyLanguage"));
		Tap (BuyTip + "Select_Yes");
		Assert.Equal (20000, P.Coins);
		// Only the bought car's flag is persisted; the other stays false on disk.
		Assert.False (Saved ().HasBossCar);
		Assert.True (Saved ().HasLadyCar);
		// A second EZUse on the owned car chooses it; the id 2 is kept both in the static and in
		// the saved profile.
		Send ("EZUse");
		Assert.True (Host.Until (() => Cur.name == "SelectLevelPrefabs", 300));
		Assert.Equal (2, SelectPlayerInit.curPlayerCar);
		Assert.Equal (2, Saved ().curPlayerId);
		NoScriptErrors ();
	}

	[Fact]
	public void GaragePlayerSelectOnlySellsLockedCarsAndSaysComingSoonPastTheThird ()
	{
		// 90000 plus Buy's 10000 gives 100000; buying the 97000 car later leaves 3000.
		SavedProfile (p => p.Coins = 90000);
		Refused ();
		Buy ();
		Send ("EZBtn3");
		Send ("EZSelectPlayer");
		// The centred default car is already owned, so EZUse raises no prompt.
		Send ("EZUse");
		Assert.Null (GameObject.Find ("Select_BuyTip(Clone)"));
		TapAt ("playerFrame3");
		Send ("EZUse");
		// Frame 3's car stays locked and its prompt only shows this text; Yes just closes it.
		Assert.Equal ("敬请期待", Text (BuyTip + "Select_BuyLanguage"));
		Tap (BuyTip + "Select_Yes");
		Assert.Null (GameObject.Find ("Select_BuyTip(Clone)"));
		Assert.True (SelectPlayerInit.isLock [3]);
		// Tapping frame 1 first moves the carousel so that frame 0 can then be centred.
		TapAt ("playerFrame1");
		TapAt ("playerFrame0");
		Send ("EZUse");
		Tap (BuyTip + "Select_Yes");
		Assert.Equal (3000, Saved ().Coins);
		// The car bought from frame 0 is not the lady car, so that flag stays false.
		Assert.False (Saved ().HasLadyCar);
		Assert.Equal ("3000", Cur.GetComponentInChildren<SelectPlayerInit> ().moneyTextFont.Text);
		Assert.Equal ("SelectPlayerPrefabs", Cur.name);
		// Return goes back to the garage because the player select was entered from it.
		Send ("EZReturn");
		Assert.Equal ("CarGaragePrefabs", Cur.name);
		NoScriptErrors ();
	}

	[Fact]
	public void GarageButtonsOpenTheirScreens ()
	{
		Refused ();
		Buy ();
		Send ("EZBtn3");
		// Each garage button must open the prefab named after it, and EZReturn must bring back the
		// garage for the next round.
		foreach (string s in new[] { "Shop", "RMB", "Reward", "SelectPlayer", "Ranking" }) {
			Assert.Equal ("CarGaragePrefabs", Cur.name);
			Send ("EZ" + s);
			Assert.Equal (s + "Prefabs", Cur.name);
			Send ("EZReturn");
		}
		Send ("EZExit");
		Assert.Equal ("CoverPrefabs", Cur.name);
		Send ("EZBtn3");
		Send ("EZStrengthen");
		Assert.Equal ("StrengthenPrefabs", Cur.name);
		// Entering the strengthen screen from the garage records the garage as the scene to return
		// to.
		Assert.Equal ("CarGarage", UISkip.lastScene);
		NoScriptErrors ();
	}

	[Fact]
	public void ShopSelectsThenBuysOrTellsOfTooFewCoins ()
	{
		Refused ();
		Buy ();
		Send ("EZBtn3");
		Send ("EZShop");
		ShopInit shop = Cur.GetComponent<ShopInit> ();
		// The first click only selects item 0; the second buys it, taking 10000 down to 5000.
		Send ("EZClick0");
		Assert.Equal (0, shop.sureBuyId);
		Assert.Equal (10000, P.Coins);
		Send ("EZClick0");
		Assert.True (Saved ().isOpenDoubleJump);
		Assert.Equal (5000, Saved ().Coins);
		Assert.Equal ("5000", shop.moneyText.Text);
		Assert.Equal ("购买成功", Text ("ShopPrefabs/Shop_BuyingTip(Clone)/Text"));
		Tap ("ShopPrefabs/Shop_BuyingTip(Clone)/Ok");
		Assert.Null (GameObject.Find ("Shop_BuyingTip(Clone)"));
		// Item 0 is now owned, so further clicks open no prompt.
		Send ("EZClick0");
		Send ("EZClick0");
		Assert.Null (GameObject.Find ("ShopPrefabs/Select_BuyTip(Clone)"));
		Send ("EZReturn");
		Send ("EZShop");
		// After re-entry, an owned item's buy button is greyed to 0.2 while unbought ones stay
		// white.
		Assert.Equal (new Color (0.2f, 0.2f, 0.2f, 1), Cur.transform.Find ("Buy0").renderer.material.color);
		Assert.Equal (Color.white, Cur.transform.Find ("Buy1").renderer.material.color);

		int gems = Gems (P);
		// Item 3 costs more than the 5000 left, so the prompt appears and neither coins nor saved
		// gems change.
		Send ("EZClick3");
		Send ("EZClick3");
		Assert.Equal ("金币不足     是否进入商城购买", Text ("ShopPrefabs/Select_BuyTip(Clone)/Select_BuyTip/Select_BuyLanguage"));
		Assert.Equal (5000, P.Coins);
		Assert.Equal (gems, Gems (Saved ()));
		Tap ("ShopPrefabs/Select_BuyTip(Clone)/Select_BuyTip/Select_Yes");
		Assert.Equal ("RMBPrefabs", Cur.name);
		NoScriptErrors ();
	}

	[Fact]
	public void RMBShopListsThePacksAndBuysOne ()
	{
		Refused ();
		Buy ();
		Send ("EZBtn3");
		Send ("EZRMB");
		Transform list = Cur.transform.Find ("List");
		// The list holds all 13 packs in index order.
		Assert.Equal (Enumerable.Range (0, 13).Select (i => "RMB_Frame" + i + "(Clone)"), list.Cast<Transform> ().Select (t => t.name));
		Assert.Equal ("$1500", list.GetChild (0).Find ("Money").GetComponent<SpriteText> ().Text);
		// The first tap selects the pack without a prompt; the second opens it.
		list.GetChild (0).GetComponent<UIButton> ().Tap ();
		Host.Frame ();
		Assert.Null (GameObject.Find ("BuyTipFrame(Clone)"));
		list.GetChild (0).GetComponent<UIButton> ().Tap ();
		Host.Frame ();
		Assert.Equal ("火箭喷射+3", Text ("RMBPrefabs/BuyTipFrame(Clone)/Window/BuyTipLanguage"));
		Tap ("RMBPrefabs/BuyTipFrame(Clone)/Window/BuyYes");
		PlayerProfile saved = Saved ();
		// The $1500 pack takes 10000 to 8500 coins and raises rockets from 5 to 8.
		Assert.Equal (8500, saved.Coins);
		Assert.Equal (8, saved.RocketEjectorCount);
		Assert.Equal ("8500", Cur.GetComponent<RMBInit> ().moneyText.Text);
		Assert.Equal ("极速飞行", Text ("RMBPrefabs/BuySucceed(Clone)/BuySucceedFrame/BuySucceedFont"));
		Assert.Equal (2, GameObject.Find ("RMBPrefabs/BuySucceed(Clone)/BuySucceedFrame").transform.Cast<Transform> ().Count (t => t.name == "Star(Clone)"));
		Tap ("RMBPrefabs/BuySucceed(Clone)/BuySucceedFrame");
		Assert.Null (GameObject.Find ("BuySucceed(Clone)"));
		// Confirming pack 9 changes neither coins nor the magnet flag, and no success panel
		// appears.
		UIButton magnet = list.GetChild (9).GetComponent<UIButton> ();
		magnet.Tap ();
		Host.Frame ();
		magnet.Tap ();
		Host.Frame ();
		Tap ("RMBPrefabs/BuyTipFrame(Clone)/Window/BuyYes");
		Assert.Equal (8500, Saved ().Coins);
		Assert.False (Saved ().isOpenMagnet);
		Assert.Null (GameObject.Find ("BuySucceed(Clone)"));
		NoScriptErrors ();
	}

	[Fact]
	public void RewardDrawCostsItsPricePaysAPrizeAndResetsOnANewDay ()
	{
		Refused ();
		Buy ();
		PlayerProfile p = Saved ();
		Assert.True (p.isBuyGame);
		Assert.Equal (10000, p.Coins);
		Assert.Equal (5, p.RocketEjectorCount);
		Assert.False (p.LevelLock [0, 2] || p.isGudie3 || StaticInfo.isGuideReward);

		Send ("EZBtn3");
		Send ("EZReward");
		RewardInit init = Cur.GetComponent<RewardInit> ();
		Assert.Equal ("抽奖免费", init.rewardFont.Text);
		// The first draw is free of coins but leaves the gem total 3 lower, which both the saved
		// profile and the six counters must show.
		int gems = Gems (P) - 3;
		Chest ();
		Assert.Equal (1, Saved ().EveryDayRewardCount);
		Assert.Equal (gems, Gems (Saved ()));
		Assert.Equal (gems, init.gemNumsText.Sum (t => int.Parse (t.Text)));
		int coins = P.Coins, rockets = P.RocketEjectorCount;
		Assert.Equal (10000, coins);
		Tap ("Treasure(Clone)");
		string prize = Text ("TipPanel(Clone)/TipFont");
		// The prize text's digits give the amount; its prefix picks which of coins, gems or
		// rockets must have risen by it.
		int n = int.Parse (new string (prize.Where (char.IsDigit).ToArray ()));
		p = Saved ();
		Assert.Equal (n, prize.StartsWith ("金币") ? p.Coins - coins : prize.StartsWith ("宝石") ? Gems (p) - gems : p.RocketEjectorCount - rockets);
		Tap ("TreasureOpen(Clone)");
		// After the free draw each draw costs 100 coins, and the daily count goes to 2.
		Assert.Equal ("抽奖需要100金币", init.rewardFont.Text);
		coins = P.Coins;
		Draw ();
		Assert.Equal (coins - 100, Saved ().Coins);
		Assert.Equal (2, Saved ().EveryDayRewardCount);

		// Setting TomorrowDay to today's day counts as a new day: the free draw returns, and
		// re-entering resets both counts to 0.
		P.TomorrowDay = System.DateTime.Now.Day;
		Host.Frame ();
		Assert.Equal ("抽奖免费", init.rewardFont.Text);
		Send ("EZReturn");
		Send ("EZReward");
		Assert.Equal (0, RewardInit.curRewardCount);
		Assert.Equal ("抽奖免费", Cur.GetComponent<RewardInit> ().rewardFont.Text);
		Assert.Equal (0, Saved ().EveryDayRewardCount);
		NoScriptErrors ();
	}

	[Fact]
	public void GuideOfferNoLeavesTheGameUnboughtAndGoesToCover ()
	{
		// Open without Buy, so the guide reward runs for a player who has not bought the game.
		Open ();
		Guide ();
		Tap ("Select_BuyTip(Clone)/Select_BuyTip/Select_No");
		Assert.Equal ("CoverPrefabs", Cur.name);
		PlayerProfile p = Saved ();
		Assert.False (p.isBuyGame || StaticInfo.isGuideReward);
		Assert.Equal (0, p.EveryDayRewardCount);
		// Declining the offer leaves 36 gems and no coins saved, clears the guide flag, and the
		// garage stays refused.
		Assert.Equal (36, Gems (p));
		Assert.Equal (0, p.Coins);
		Send ("EZBtn3");
		Assert.Equal ("CoverPrefabs", Cur.name);
		NoScriptErrors ();
	}

	[Fact]
	public void RewardAsksForCoinsOrGemsItLacks ()
	{
		Refused ();
		Buy ();
		Send ("EZBtn3");
		Send ("EZReward");
		Chest ();
		Tap ("Treasure(Clone)");
		Tap ("TreasureOpen(Clone)");
		// 99 coins is one short of a draw, so the prompt appears, no coins are taken and the first
		// reel never rolls.
		P.Coins = 99;
		Draw ();
		Assert.Equal ("金币不足     是否进入商城购买", Text ("Select_BuyTip(Clone)/Select_BuyTip/Select_BuyLanguage"));
		Assert.Equal (99, P.Coins);
		Assert.False (Cur.GetComponent<RewardEvent> ().slotMachineAni1.isBeginRoll);
		Tap ("Select_BuyTip(Clone)/Select_BuyTip/Select_No");

		P.Coins = 1000;
		// With coins but no gems, the draw still takes 100 (1000 to 900), then asks for gems and
		// shows no chest.
		P.RedStone = P.BlueStone = P.GreenStone = P.BlackStone = P.PurpleStone = P.YellowStone = 0;
		Send ("EZReturn");
		Send ("EZReward");
		Draw ();
		Assert.Equal (900, P.Coins);
		Assert.True (Host.Until (() => GameObject.Find ("Select_BuyTip(Clone)") != null, 1000));
		Assert.Equal ("宝石不足     是否进入商城购买", Text ("Select_BuyTip(Clone)/Select_BuyTip/Select_BuyLanguage"));
		Assert.Null (GameObject.Find ("Treasure(Clone)"));
		Tap ("Select_BuyTip(Clone)/Select_BuyTip/Select_Yes");
		Assert.Equal ("RMBPrefabs", Cur.name);
		NoScriptErrors ();
	}

	[Fact]
	public void RankingSortsPaysTopThreeOnceDailyBonusOnceAndGoesEndless ()
	{
		// With a saved distance of 5900 the player ranks second of 31 rows and is paid the
		// second-place 3000 coins, so 10000 becomes 13000.
		SavedProfile (p => p.playerDistance = 5900);
		Refused ();
		Buy ();
		Send ("EZBtn3");
		Send ("EZRanking");
		Transform list = Cur.transform.Find ("List");
		int[] journeys = list.Cast<Transform> ().Select (t => int.Parse (t.Find ("JourneyFont").GetComponent<SpriteText> ().Text)).ToArray ();
		Assert.Equal (31, journeys.Length);
		Assert.Equal (journeys.OrderByDescending (j => j), journeys);
		Assert.StartsWith ("MyRank", list.GetChild (1).name);
		Assert.Equal ("5900", Text ("RankingPrefabs/MyPlace/JourneyFont"));
		Assert.Equal ("2", Text ("RankingPrefabs/MyPlace/NumFont"));
		Assert.Equal ("金币+3000", Text ("RankingPrefabs/RewardTip(Clone)/Ranking_RewardTip/RewardFont"));
		Assert.Equal (13000, Saved ().Coins);
		Assert.False (Saved ().isRankSecondReward);
		Tap ("RankingPrefabs/RewardTip(Clone)");
		// Re-entering the ranking neither shows the reward tip again nor pays again.
		Send ("EZReturn");
		Send ("EZRanking");
		Assert.Null (GameObject.Find ("RewardTip(Clone)"));
		Assert.Equal (13000, P.Coins);

		// Two days on, the rank list is rebuilt; its top entry is then 6300.
		P.TomorrowDay = System.DateTime.Now.Day + 2;
		Host.Frame ();
		Assert.Equal (6300, Saved ().RankList [0].Journey);
		int worth = P.Coins + Gems (P);
		Send ("EZEveryDay");
		string bonus = Text ("RankingPrefabs/RewardTip(Clone)/Ranking_RewardTip/RewardFont");
		// The daily bonus is either 235 coins or one gem, so coins plus gems rises by 235 or by 1;
		// a second press pays nothing.
		Assert.Equal (worth + (bonus == "金币+235" ? 235 : 1), Saved ().Coins + Gems (Saved ()));
		Tap ("RankingPrefabs/RewardTip(Clone)");
		Send ("EZEveryDay");
		Assert.Null (GameObject.Find ("RewardTip(Clone)"));

		Send ("EZInEndless");
		Assert.Equal (ModelType.SelectMapModel, CoverEvent.modelType);
		Assert.Equal ("SelectMapPrefabs", Cur.name);
		NoScriptErrors ();
	}

	[Fact]
	public void MarketingOpensTheRMBShopAndTheChallengeStartsARunAgainstTheRival ()
	{
		SavedProfile (p => p.isShowMarketingAndChallenge = true);
		Refused ();
		// Before Buy no marketing tip appears even after seven seconds.
		Host.Seconds (7);
		Assert.Null (GameObject.Find ("MarketingTip(Clone)"));
		Buy ();
		Assert.True (Host.Until (() => GameObject.Find ("MarketingTip(Clone)") != null, 400));
		int id = EveryMarketing.everyMarketId;
		// everyMarketId picks both the tip text and the pack put first in the RMB list: id 0, 1, 2
		// gives frame 0, 7, 8.
		Assert.Equal (new[] { "极速飞行", "甄选白富美", "尊贵礼包" } [id], Text ("CoverPrefabs/Tips/MarketingTip(Clone)/MarketingFrame/MarketingFont"));
		Tap ("CoverPrefabs/Tips/MarketingTip(Clone)/MarketingFrame/MarketingNo");
		Assert.Equal ("RMBPrefabs", Cur.name);
		Assert.Equal ("RMB_Frame" + new[] { 0, 7, 8 } [id] + "(Clone)", Cur.transform.Find ("List").GetChild (0).name);

		Send ("EZReturn");
		Send ("EZExit");
		Assert.True (Host.Until (() => GameObject.Find ("ChallengeTip(Clone)") != null, 3100));
		ChallengeTip ct = GameObject.Find ("CoverPrefabs/Tips/ChallengeTip(Clone)/Clock").GetComponent<ChallengeTip> ();
		Assert.False (ct.rankModel.IsPlayer);
		Assert.Equal (ct.rankModel.Name + "挑战你", ct.vsText.Text);
		// Unlocking the first eight maps lets the challenge pick any of them.
		System.Array.Clear (SelectMapInit.isLock, 0, 8);
		Tap ("CoverPrefabs/Tips/ChallengeTip(Clone)/Clock/ChallengeYes");
		Assert.Same (ct.rankModel, StaticInfo.CurrentRank);
		Assert.NotEqual (0, SelectMapInit.mapTypeId);
		// A challenge run uses level index 100 plus the chosen map id, and the rival stays the
		// current rank through the scene load.
		Assert.Equal (100 + SelectMapInit.mapTypeId, StaticInfo.SelectedLevelIndex);
		Assert.Equal (2, CoverEvent.modelType);
		Assert.Equal ("SelectPlayerPrefabs", Cur.name);
		Send ("EZUse");
		Assert.True (Host.Until (() => Application.loadedLevelName == StaticInfo.SelectSC, 30));
		Assert.Same (ct.rankModel, StaticInfo.CurrentRank);
		NoScriptErrors ();
	}

	[Fact]
	public void StoryPanelsAdvanceOnTimeAndTapThenResumeOrLoadEndCount ()
	{
		// The story logic plays this camera clip once the first story closes.
		GameObject cam = new GameObject ("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera> ();
		cam.AddComponent<Animation> ().AddClip (new AnimationClip { length = 1 }, "ACT_Camera_Move01");
		StaticInfo.isGuideStory1 = StaticInfo.IsGamePause = true;
		GameObject ui = new GameObject ("GameUI");
		StoryLogic story = ui.AddComponent<StoryLogic> ();
		story.UIParent = ui;
		// Story1 with three captions: children 0 to 2 are captions, 3 to 5 pictures, and 6 the
		// button.
		story.story1 = ShopScreens.Story ("Story1", 3);
		story.story12 = Host.Prefab (null, "Story12");
		Host.Frame ();
		Transform s = ui.transform.Find ("Story1(Clone)");
		System.Func<int, bool> shown = i => s.GetChild (i).gameObject.activeSelf;
		Assert.True (shown (3) && !shown (4) && !shown (1));
		Host.Seconds (3.1f);
		// After about three seconds the next picture and caption show.
		Assert.True (shown (4) && shown (1) && !shown (5));
		s.GetChild (6).GetComponent<UIButton> ().Tap ();
		Host.Frames (2);
		Assert.True (shown (5) && shown (2));
		s.GetChild (6).GetComponent<UIButton> ().Tap ();
		// Two more taps close the story; Assert.False on s uses UnityEngine.Object's bool
		// conversion, which is false once the object is destroyed.
		s.GetChild (6).GetComponent<UIButton> ().Tap ();
		Host.Frames (2);
		Assert.False (s);
		Assert.False (StaticInfo.IsGamePause || StaticInfo.isGuideStory1);
		Assert.True (cam.animation.IsPlaying ("ACT_Camera_Move01"));

		// Running at half speed checks that ending story 12 puts timeScale back to 1.
		Time.timeScale = 0.5f;
		story.CreateStory12 ();
		Assert.True (StaticInfo.IsGamePause);
		Host.Seconds (5);
		// Five seconds in, no scene has loaded yet; the wait below then sees the Loading scene,
		// with loadType 1 and the pause cleared.
		Assert.Equal ("", Application.loadedLevelName);
		Assert.True (Host.Until (() => Application.loadedLevelName == "Loading", 100));
		Assert.Equal (1, LoadingInit.loadType);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (StaticInfo.IsGamePause);
		NoScriptErrors ();
	}
}
