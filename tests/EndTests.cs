/*
 * Drives the end-of-run results scene through the same path a level takes to leave. Start boots
 * the config and profile and registers a builder for the EndCount scene; that builder creates the
 * EndInit/EndEvent/EndGuide objects and stores the new EndInit in the static end field. Run writes
 * a run's results into StaticInfo, instantiates the loading prefab with loadType 1 and waits for
 * that field to be set again. Saved reads the profile from disk without disturbing the live one.
 * Start must run before Run, and Buy sits between runs wherever a test needs the bought game.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The EndCount scene after a level or an endless run.
public class EndTests : GameTest
{
	/// <summary>
	/// Set only by the EndCount builder registered in Start and cleared by Run before each load, so
	/// Run's wait ends only once a fresh scene has been built.
	/// </summary>
	static EndInit end;

	/// <summary>
	/// The prefab comes from Host.Prefab with a null path; each child argument is a slash path
	/// built under it by Path.
	/// </summary>
	static GameObject P (string name, params string[] children)
	{
		GameObject p = Host.Prefab (null, name);
		foreach (string c in children) Path (p, c);
		return p;
	}
	static GameObject Path (GameObject root, string path)
	{
		// Each segment reuses an existing child found by Transform.Find, else creates one with
		// Child. The deepest object is returned. For example, "Box/EndGuideFont" creates Box and
		// EndGuideFont, and a later "Box/EndGuideBtn" reuses that Box.
		foreach (string n in path.Split ('/')) { Transform t = root.transform.Find (n); root = t != null ? t.gameObject : Child (root, n); }
		return root;
	}
	static GameObject Button (GameObject parent, string name, MonoBehaviour script, string method) { return Wire (Path (parent, name), script, method).gameObject; }
	/// <summary>
	/// Finds the button by global object name and advances one frame so the handler's effects are
	/// visible to the next assertion.
	/// </summary>
	static void Tap (string name) { GameObject.Find (name).GetComponent<UIButton> ().Tap (); Host.Frame (); }
	static string Digits (GameObject parent)
	{
		// Only instantiated children, whose names end in "(Clone)", are counted, and the first
		// character of each name is taken in child order. The digit prefabs are named "0" to "9",
		// so the clones 4, 5 and 6 read as "456".
		return string.Concat (parent.transform.Cast<Transform> ().Where (t => t.name.EndsWith ("(Clone)")).Select (t => t.name [0]));
	}
	static PlayerProfile Profile { get { return StaticInfo.Profile; } }

	// The EndCount scene: EndInit, EndEvent and EndGuide with the objects and prefabs their code reads.
	static EndInit BuildEnd ()
	{
		GameObject root = new GameObject ("EndCount");
		root.AddComponent<Animation> ();
		EndInit e = root.AddComponent<EndInit> ();
		EndEvent ev = e.endEvent = root.AddComponent<EndEvent> ();
		EndGuide g = ev.eGuide = root.AddComponent<EndGuide> ();
		// EndEvent, EndGuide and EndInit point at one another, the way the scene's code reads
		// them.
		ev.init = g.init = e;
		g.eEvent = ev;
		g.finger = P ("Finger");
		ev.exitGame = P ("ExitGame");
		e.endCamera = Child (root, "EndCamera");
		e.audioClips = new[] { new AudioClip { name = "Win" }, new AudioClip { name = "Lose" } };
		e.guideTip = P ("EndGuideTip", "Box/EndGuideFont", "Box/EndGuideBtn");
		e.guideTip.transform.Find ("Box/EndGuideFont").gameObject.AddComponent<SpriteText> ();
		e.guideTip.transform.Find ("Box/EndGuideBtn").gameObject.AddComponent<UIButton> ();
		e.weiBoBtn = Button (root, "End_WeiBo", ev, "EZWeiBo");
		e.nextBtn = Button (root, "End_Next", ev, "EZNext");
		e.restartBtn = Button (root, "End_Restart", ev, "EZRestart");
		e.addBtn = Button (root, "End_+", ev, "EZRMB");
		foreach (GameObject b in new[] { e.nextBtn, e.restartBtn, e.addBtn }) b.AddComponent<Animation> ();
		// These two buttons are not stored on EndInit; tests reach them only by tapping their
		// names.
		Button (root, "End_Level", ev, "EZSelectLevel");
		Button (root, "End_Garage", ev, "EZCarGarage");
		e.endNewRecord = P ("EndNewRecord");
		e.endTilte = Child (root, "EndTitle");
		e.star = P ("Star");
		e.starClips = new AnimationClip[3];
		e.endPanel = Child (root, "EndPanel");
		e.endPanel.AddComponent<Animation> ();
		// Path builds EndTime/End_Distance, and endTime is the EndTime parent, which also gets the
		// End_Time sibling.
		e.endTime = Path (root, "EndTime/End_Distance").transform.parent.gameObject;
		Child (e.endTime, "End_Time");
		e.endBigMoney = Child (root, "EndBigMoney");
		e.moneyFont = Child (root, "MoneyFont");
		e.moneyFont.AddComponent<SpriteText> ();
		// The digit prefabs are named "0" to "9", the names Digits relies on.
		e.nums = Enumerable.Range (0, 10).Select (i => P (i.ToString ())).ToArray ();
		e.endPerfect = P ("Perfect");
		e.endGood = P ("Good");
		e.endNotBad = P ("NotBad");
		e.endVeryBad = P ("VeryBad");
		e.challengeTipFrame = P ("ChallengeTipFrame", "Frame");
		e.challengeSucceed = P ("ChallengeSucceed");
		e.challengeFail = P ("ChallengeFail");
		e.endRewardShadow = P ("EndRewardShadow", "A", "B", "C");
		e.endRewardShadow.AddComponent<UIButton> ();
		e.endRewardTip = P ("EndRewardTip", "EndFont", "EndFontHD", "End_Gem", "End_Fly", "End_Money");
		e.endRewardTip.transform.Find ("EndFont").gameObject.AddComponent<SpriteText> ();
		e.cars = new[] { P ("Lady"), P ("Yellow"), P ("Boss") };
		// Each character gets a foot effect anchor and a mouth anchor at the end of the full bone
		// chain.
		e.characters = new[] { "Emily", "Jacky", "LaoBan" }.Select (n => P (n, "EFF_Foot", "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head/EFF_Mouth")).ToArray ();
		e.charEffs = new[] { P ("Sweat"), P ("Kiss"), P ("Cry"), P ("Laugh") };
		e.gold = P ("Gold");
		e.silver = P ("Silver");
		e.copper = P ("Copper");
		e.lost = P ("Lost");
		e.endLoading = P ("EndLoading");
		return e;
	}

	// The boot's part (config, profile, level tables), a returning player's saved profile first when given.
	internal static void Start (Action<PlayerProfile> saved = null)
	{
		// The saved profile is written before LoadProfile, so the load picks it up as a returning
		// player's.
		if (saved != null) SavedProfile (saved);
		StaticInfo.isChannel = false;
		Boot.RegisterAudio ();
		Boot.BuildLoading (Host.Prefab ("UI/Prefabs/LoadingPrefabs"));
		// Every load of EndCount rebuilds the scene and reassigns end.
		Host.Scenes ["EndCount"] = () => end = BuildEnd ();
		FileOperation.LoadConfig ();
		FileOperation.LoadProfile ();
		// The level-select tables are copied from the loaded profile, as the boot leaves them.
		SelectLevelInit.levelLock = Profile.LevelLock;
		SelectLevelInit.levelFirstReward = Profile.levelFirstReward;
		SelectLevelInit.levelStar = Profile.StarCount;
		SelectMapInit.OpenMapLock ();
	}

	// The run's results as a level leaves them in StaticInfo, then the level's way out (loading prefab, loadType 1).
	internal static EndInit Run (int level, int hp, bool m1, bool m2, float distance, int coins = 0, int red = 0)
	{
		SelectLevelInit.levelId = level;
		// Map 0, level 3 gives index 3, which is the index the button test expects after Restart;
		// Next expects 4.
		StaticInfo.SelectedLevelIndex = SelectMapInit.mapTypeId * 16 + level;
		StaticInfo.SelectSC = SelectMapInit.scene [SelectMapInit.mapTypeId];
		// MaxHP is fixed at 5, so hp 5 means a run finished at full health.
		StaticInfo.MaxHP = 5;
		StaticInfo.HP = hp;
		StaticInfo.Mission1Complete = m1;
		StaticInfo.Mission2Complete = m2;
		StaticInfo.CurrentDistance = distance;
		StaticInfo.CurrentCoins = coins;
		StaticInfo.CurrentRed = red;
		StaticInfo.IsGamePause = true;
		LoadingInit.loadType = 1;
		UnityEngine.Object.Instantiate (Resources.Load ("UI/Prefabs/LoadingPrefabs"));
		// Cleared so the wait below cannot succeed on the previous run's EndInit.
		end = null;
		Assert.True (Host.Until (() => end != null, 5));
		// Lets the results screen play out before the caller asserts on it.
		Host.Seconds (1.7f);
		return end;
	}

	static PlayerProfile Saved ()
	{
		// Keeps the live profile, loads the disk copy, then puts the live one back, so assertions
		// read what was written while the scene keeps its own object.
		PlayerProfile now = StaticInfo.Profile;
		FileOperation.LoadProfile ();
		PlayerProfile saved = StaticInfo.Profile;
		StaticInfo.Profile = now;
		return saved;
	}

	[Fact]
	public void ResultsShowAndSaveStarsAndOnlyABoughtGameKeepsTheRunsCoins ()
	{
		Start ();
		// An unbought win at level 3: the screen shows the run's 123 coins, but the wallet text
		// and the saved coins stay 0. The 2 red stones still reach the save.
		EndInit e = Run (3, 4, true, false, 456.7f, 123, 2);
		Assert.True (e.isWin);
		Assert.Equal (2, e.endTilte.transform.childCount);
		Assert.Equal ("456", Digits (e.endTime));
		Assert.Equal ("123", Digits (e.endBigMoney));
		Assert.Equal ("0", e.moneyFont.GetComponent<SpriteText> ().Text);
		PlayerProfile saved = Saved ();
		Assert.True (saved.CompleteList [3].Mission1Complete);
		Assert.False (saved.CompleteList [3].Mission2Complete);
		Assert.Equal (0, saved.Coins);
		Assert.Equal (6, saved.RedStone);

		// After Buy the wallet starts at 10000, so this run's 50 coins give 10050.
		Buy ();
		e = Run (3, 5, false, true, 300, 50, 1);
		Assert.Equal (2, e.endTilte.transform.childCount);
		// The first run's mission 1 stays saved although this run missed it.
		Assert.True (Saved ().CompleteList [3].Mission1Complete);
		Assert.Equal ("10050", e.moneyFont.GetComponent<SpriteText> ().Text);
		Assert.Equal (10050, Saved ().Coins);
		Assert.Equal (7, Saved ().RedStone);
		Assert.Equal (2, Saved ().StarCount [0, 3]);
		NoScriptErrors ();
	}

	[Fact]
	public void AWinOpensTheNextLevelAndMapKeepsTheBestStarsAndPaysTheFirstClearOnce ()
	{
		// A returning player with levels 0 to 4 unlocked at three stars, so level 5 is the
		// frontier.
		Start (p => { for (int l = 0; l < 5; l++) { p.StarCount [0, l] = 3; p.LevelLock [0, l] = false; } });
		Buy ();
		SelectLevelInit.randShowReward = 4;
		// The first clear of level 5 unlocks level 6 and map 1 with its level 0, while map 2 stays
		// locked. It pays 1300 coins (10000 + 1300 = 11300) and marks the reward as taken.
		EndInit e = Run (5, 5, true, true, 900);
		Host.Frames (5);
		Assert.False (Profile.LevelLock [0, 6]);
		Assert.False (SelectMapInit.isLock [1]);
		Assert.False (Profile.LevelLock [1, 0]);
		Assert.True (SelectMapInit.isLock [2]);
		Assert.False (Saved ().levelFirstReward [0, 5]);
		Assert.Equal ("金币+1300", GameObject.Find ("EndRewardTip(Clone)").transform.Find ("EndFont").GetComponent<SpriteText> ().Text);
		Assert.Equal (11300, Saved ().Coins);
		Assert.Equal (7, Saved ().BlueStone);

		// A run with no missions done keeps the earlier best of 3 stars.
		Run (5, 5, false, false, 900);
		Assert.Equal (3, Saved ().StarCount [0, 5]);
		// Repeating the win with randShowReward still 4 shows no reward tip and pays nothing.
		Run (5, 5, true, true, 900);
		Host.Frames (5);
		Assert.Null (GameObject.Find ("EndRewardTip(Clone)"));
		Assert.Equal (11300, Saved ().Coins);
		// With 5, a reward tip appears again even though the first-clear pay is spent.
		SelectLevelInit.randShowReward = 5;
		Run (5, 5, true, true, 900);
		Host.Frames (5);
		Assert.NotEqual ("", GameObject.Find ("EndRewardTip(Clone)").transform.Find ("EndFont").GetComponent<SpriteText> ().Text);
		NoScriptErrors ();
	}

	[Fact]
	public void EndButtonsLeaveThroughTheLoadingPrefabForTheScreenEndEventNames ()
	{
		Start ();
		EndInit e = Run (3, 5, false, false, 100);
		// Before Buy, Garage and + do nothing: no loading prefab appears and the scene stays.
		Tap ("End_Garage");
		Tap ("End_+");
		Host.Frames (3);
		Assert.Null (GameObject.Find ("LoadingPrefabs"));
		Assert.Equal ("EndCount", Application.loadedLevelName);

		Buy ();
		// Each tuple is the button, the scene expected after it, UISkip's screen, and the selected
		// index. Next and Restart go to SC1 with index 4 and 3, and the rest go to Cover.
		foreach (var (button, scene, screen, index) in new[] { ("End_Next", "SC1", -1, 4), ("End_Restart", "SC1", -1, 3), ("End_Level", "Cover", 1, 4), ("End_Garage", "Cover", 6, 4), ("End_+", "Cover", 6, 4) }) {
			// Reset to -1 so the SC1 cases prove the screen is left untouched.
			UISkip.curScene = -1;
			e = Run (3, 5, false, false, 100);
			Assert.True (e.endEvent.isBtnEffective);
			// Set to 0 so the assertion shows the tap itself restores normal time.
			Time.timeScale = 0;
			Tap (button);
			Assert.Equal (1f, Time.timeScale);
			// A destroyed Unity object compares equal to null, so this waits for the scene change.
			Assert.True (Host.Until (() => e == null, 5));
			Assert.Equal (scene, Application.loadedLevelName);
			Assert.Equal (screen, UISkip.curScene);
			Assert.Equal (index, StaticInfo.SelectedLevelIndex);
		}
		NoScriptErrors ();
	}

	[Fact]
	public void GuideTipsOpenTheirScreens ()
	{
		Start ();
		// An unbought level-1 run: after 2 s the guide tip covers the buttons, and its button
		// opens Cover screen 7 with isGuideReward set.
		EndInit e = Run (1, 5, false, false, 100);
		Host.Seconds (2f);
		Assert.False (e.endEvent.isBtnEffective);
		Assert.Equal ("恭喜您！   获得一次免费抽奖机会！", GameObject.Find ("EndGuideFont").GetComponent<SpriteText> ().Text);
		Tap ("EndGuideBtn");
		Assert.True (Host.Until (() => e == null, 5));
		Assert.Equal ("Cover", Application.loadedLevelName);
		Assert.Equal (7, UISkip.curScene);
		Assert.True (StaticInfo.isGuideReward);

		Buy ();
		// After Buy, level 5's tip leads to screen 5 with isGuideUpgrade.
		e = Run (5, 5, false, false, 100);
		Host.Seconds (0.5f);
		Tap ("EndGuideBtn");
		Assert.True (Host.Until (() => e == null, 5));
		Assert.Equal (5, UISkip.curScene);
		Assert.True (StaticInfo.isGuideUpgrade);

		// At level 7, Next only opens a tip; tapping it closes the tip and the scene stays
		// EndCount.
		e = Run (7, 5, true, false, 100);
		Tap ("End_Next");
		Assert.Equal ("敬请期待", GameObject.Find ("EndGuideFont").GetComponent<SpriteText> ().Text);
		Tap ("EndGuideBtn");
		Host.Frame ();
		Assert.Null (GameObject.Find ("EndGuideTip"));
		Assert.Equal ("EndCount", Application.loadedLevelName);

		// At level 2 a finger points at +, which leads to screen 3 with isGuideBuyJump.
		e = Run (2, 5, false, false, 100);
		Host.Seconds (0.5f);
		Assert.NotNull (GameObject.Find ("Finger(Clone)"));
		Tap ("End_+");
		Assert.True (Host.Until (() => e == null, 5));
		Assert.Equal (3, UISkip.curScene);
		Assert.True (StaticInfo.isGuideBuyJump);
		NoScriptErrors ();
	}

	[Fact]
	public void EndlessRunSetsANewRecordShowsTheChallengeAndPaysTheWeiboShare ()
	{
		// The saved record is 800, so the 1234.5 run below beats it.
		Start (p => p.playerDistance = 800);
		Buy ();
		CoverEvent.modelType = 2;
		// Android is set so the Weibo share goes through the Android call.
		Application.platform = RuntimePlatform.Android;
		// Rank index 29 shows as the Head30 clone in the challenge frame.
		StaticInfo.CurrentRank = Profile.RankList [29];
		EndInit e = Run (0, 5, false, false, 1234.5f, 40);
		Assert.True (e.isWin);
		// The distance is truncated: 1234.5 displays and saves as 1234.
		Assert.Equal ("1234", Digits (e.endTime));
		Assert.Equal (1234, Saved ().playerDistance);
		Assert.Equal (10040, Profile.Coins);
		Assert.NotNull (GameObject.Find ("EndNewRecord(Clone)"));
		Transform frame = GameObject.Find ("ChallengeTipFrame(Clone)").transform.GetChild (0);
		Assert.NotNull (frame.Find ("Head30(Clone)"));
		Assert.NotNull (frame.Find ("ChallengeSucceed(Clone)"));
		Assert.True (e.weiBoBtn.activeSelf);
		Tap ("End_WeiBo");
		Assert.Contains ("Application.CaptureScreenshot Screenshot.png", Host.Calls);
		Assert.Contains ("com.weibo.android.CallWeibo.cwb.callWeiboing(" + Application.persistentDataPath + "/Screenshot.png)", Host.Calls);
		// Simulates the platform's success callback, which pays 500 coins (10040 to 10540) and
		// hides the share button.
		GameObject.Find ("EndCount").SendMessage ("Weibo", "success");
		Assert.Equal (10540, Profile.Coins);
		Assert.Equal ("10540", e.moneyFont.GetComponent<SpriteText> ().Text);
		Assert.False (e.weiBoBtn.activeSelf);

		StaticInfo.CurrentRank = Profile.RankList [0];
		// 700.5 is below the 1234 record, so the endless run counts as not won, fails the rank-0
		// challenge and keeps the saved record.
		e = Run (0, 5, false, false, 700.5f);
		Assert.False (e.isWin);
		Assert.NotNull (GameObject.Find ("ChallengeTipFrame(Clone)").transform.GetChild (0).Find ("ChallengeFail(Clone)"));
		Assert.Null (GameObject.Find ("EndNewRecord(Clone)"));
		Assert.False (e.weiBoBtn.activeSelf);
		Assert.Equal (1234, Saved ().playerDistance);
		Tap ("End_Next");
		Assert.True (Host.Until (() => e == null, 5));
		Assert.Equal (8, UISkip.curScene);
		NoScriptErrors ();
	}

	[Fact]
	public void ALostRunEarnsNoStarsAndANewPlayersWinGoesOnToTheStoryLevelWithoutUnlocking ()
	{
		Start ();
		// A new player's first run at level 0 with both missions shows 3 title marks, yet leaves
		// level 1 locked and stores no stars.
		EndInit e = Run (0, 5, true, true, 300, 20);
		Assert.Equal (3, e.endTilte.transform.childCount);
		Assert.True (Profile.LevelLock [0, 1]);
		Assert.Equal (0, Profile.StarCount [0, 0]);
		Tap ("End_Next");
		Assert.True (Host.Until (() => e == null, 5));
		Assert.Equal ("SC2", Application.loadedLevelName);
		// Next from this run goes to the story level: scene SC2 with index 98.
		Assert.Equal (98, StaticInfo.SelectedLevelIndex);
		Assert.True (StaticInfo.isGuideStory2);
		// Cleared so the flag does not carry into the next run.
		StaticInfo.isGuideStory2 = false;

		Buy ();
		// Zero hp is a loss: no title marks, Next hidden, the Lost mark shown, and the run's 20
		// coins are not paid.
		e = Run (4, 0, true, true, 300, 20);
		Assert.False (e.isWin);
		Assert.Equal (0, e.endTilte.transform.childCount);
		Assert.False (e.nextBtn.activeSelf);
		Assert.NotNull (GameObject.Find ("Lost(Clone)"));
		Assert.Equal (10000, Saved ().Coins);
		Assert.True (Profile.LevelLock [0, 5]);
		Assert.False (Profile.CompleteList.ContainsKey (4));
		NoScriptErrors ();
	}
}
