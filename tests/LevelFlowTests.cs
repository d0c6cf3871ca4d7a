/*
 * Plays levels through LevelScene and checks missions, pause, the in-level shop, revive, the win
 * sequence and tutorial hints. Start loads a level by index, tags the coin prefab "Gold" so coins
 * can be counted and collected, optionally attaches the tutorial GuideGame, and only then calls
 * Go. Collect stands in for driving by touching every Gold object each frame. Racing waits past
 * the first 3 s of race time, before which pause is refused. Each test ends with NoScriptErrors,
 * so any script error logged along the way fails it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Missions, pause, in-level shop, revive, win and the tutorial hints.
public class LevelFlowTests : GameTest
{
	static LevelScene Start (int index, bool guide = false)
	{
		StaticInfo.isChannel = false;
		// The coin prefab is tagged right after the level loads, so coins instantiated afterwards
		// carry "Gold" for Coins and Collect.
		LevelScene s = LevelScene.Load (index);
		((GameObject)Resources.Load ("Items/MDL_Items_01")).tag = "Gold";
		// The guide is attached before Go so the builder already holds GG when road events fire.
		if (guide) AddGuide (s);
		s.Go ();
		return s;
	}
	static int Coins { get { return GameObject.FindGameObjectsWithTag ("Gold").Length; } }
	static bool Has (GameObject g, string child) { return g.transform.Find (child) != null; }
	// The car drives through every coin on the road (their trigger contact) until the condition holds.
	static bool Collect (LevelScene s, System.Func<bool> done, int frames)
	{
		// Every frame touches all current coins before testing the condition; the result is false
		// if the frame limit runs out first.
		return Host.Until (() => {
			foreach (GameObject c in GameObject.FindGameObjectsWithTag ("Gold")) s.Touch (c);
			return done ();
		}, frames);
	}

	[Fact]
	public void FixedMissionCompletesAndShowsItsStar ()
	{
		// The isGudie3 flag is saved off; the refusal test shows that when it is set, it blocks
		// pause and shop.
		SavedProfile (p => p.isGudie3 = false);
		LevelScene s = Start (2);
		GameMissionInit m = s.Missions;
		Assert.Equal (new[] { "到达终点", "收集10颗金币", "保持满血" }, new[] { m.missionFont1.Text, m.missionFont2.Text, m.missionFont3.Text });
		Assert.False (Has (m.missionObj2, "star"));
		// The coin goal is the second mission shown, yet it sets Mission1Complete and stars
		// missionObj2.
		Assert.True (Collect (s, () => StaticInfo.CurrentCoins >= 10, 500));
		Host.Frames (2);
		Assert.True (StaticInfo.Mission1Complete);
		// Completion swaps the mission's MissionFrame1 for MissionFrame2.
		Assert.True (Has (m.missionObj2, "star") && Has (m.missionObj2, "MissionFrame2"));
		Assert.False (Has (m.missionObj2, "MissionFrame1"));
		Assert.False (StaticInfo.Mission2Complete || Has (m.missionObj3, "star"));
		GameBigMission banner = s.MissionManager.GetComponentInChildren<GameBigMission> ();
		Assert.Equal ("小心陨石", banner.transform.Find ("Font").GetComponent<SpriteText> ().Text);
		Assert.Equal (s.MissionManager.bigHang.transform.position, banner.transform.position);
		NoScriptErrors ();
	}

	[Fact]
	public void EndlessMissionPaysItsCoinsAndANewOneFollows ()
	{
		// Index 100 is the endless level, whose single mission is random.
		LevelScene s = Start (100);
		Host.Frames (5);
		GameMissionInit m = s.Missions;
		string text = m.missionFont1.Text;
		// The target is all digits in the text; the id is found by re-rendering ids 1 to 8 with
		// that value and matching the text. First throws if none matches.
		int value = int.Parse (new string (text.Where (char.IsDigit).ToArray ()));
		int id = Enumerable.Range (1, 8).First (i => m.InitFont (i, value) == text);
		// With the car frozen and the controls off, no coins are picked up, so the later coin
		// count changes only by the payout.
		s.Car.rigidbody.isKinematic = true;
		s.Ctl.enabled = false;
		Host.Frames (5);
		int before = Coins;
		// Each id sets its counter straight to the target value, completing the mission on the
		// next frames.
		switch (id) {
		case 1: StaticInfo.MissionCoins = value; break;
		case 2: StaticInfo.MissionBigCoins = value; break;
		case 3: s.Ctl.speed_Num = value; break;
		case 4: StaticInfo.MissionFly = value; break;
		case 5: StaticInfo.MissionRush = value; break;
		case 6: StaticInfo.MissionJump = value; break;
		}
		Host.Frames (2);
		Assert.True (Has (m.missionObj1, "star"));
		// The payout is the target times the id's multiplier; for example, id 2 with value 20 pays
		// 100 coins.
		int pay = value * new[] { 2, 5, 5, 10, 200, 3 } [id - 1];
		// Allows 0.06 s per paid coin plus 4 s, for example 10 s for 100 coins.
		Host.Seconds (pay * 0.06f + 4);
		// Paid coins appear as new Gold objects.
		Assert.Equal (pay, Coins - before);
		Assert.False (Has (m.missionObj1, "star"));
		Assert.NotEqual (text, m.missionFont1.Text);
		NoScriptErrors ();
	}

	static LevelScene Racing (int index)
	{
		SavedProfile (p => p.isGudie3 = false);
		LevelScene s = Start (index);
		// Pause becomes possible once race time reaches 3 s, plus one frame for the state to
		// settle.
		Host.Until (() => StaticInfo.CurrentTime >= 3);
		Host.Frame ();
		return s;
	}
	static void Tap (LevelScene s, string path) { s.Panels.transform.Find (path).GetComponent<UIButton> ().Tap (); Host.Frame (); }

	[Fact]
	public void PauseStopsTimeListsTheGoalsAndRestartReloadsTheLevel ()
	{
		LevelScene s = Racing (2);
		Tap (s, "GamingPanel/Btn_Stop");
		Host.Frame ();
		Assert.Equal (0f, Time.timeScale);
		GamePauseInit goals = s.Panels.GetComponentInChildren<GamePauseInit> ();
		Assert.True (goals.gameObject.activeSelf);
		Assert.Equal (new[] { "到达终点", "收集10颗金币", "保持满血" }, new[] { goals.missionFont1.Text, goals.missionFont2.Text, goals.missionFont3.Text });
		// With time stopped the car must not move over 20 frames, then move on after resuming.
		float x = s.Car.transform.position.x;
		Host.Frames (20);
		Assert.Equal (x, s.Car.transform.position.x);
		Tap (s, "PausePanel/EZPauseReturn");
		Host.Frames (5);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (s.Car.transform.position.x > x);
		GameObject stop = s.Panels.transform.Find ("GamingPanel/Btn_Stop").gameObject;
		// BtnStop_script's OnClick toggles between paused and running.
		stop.AddComponent<BtnStop_script> ();
		stop.SendMessage ("OnClick");
		Assert.Equal (0f, Time.timeScale);
		stop.SendMessage ("OnClick");
		Assert.Equal (1f, Time.timeScale);

		// One PauseMenu on the camera handles the pause screen and its font; the one on UICamera
		// handles only the pause brain.
		PauseMenu screen = s.Cam.AddComponent<PauseMenu> ();
		screen.font = Host.Prefab (null, "PauseFont");
		screen.font.AddComponent<SpriteText> ();
		PauseMenu brain = s.UI.transform.Find ("UICamera").gameObject.AddComponent<PauseMenu> ();
		brain.handlePauseBrain = true;
		brain.handlePauseScreen = false;
		Host.Frame ();
		// The pauseText object exists only after a frame, created hidden.
		SpriteText text = GameObject.Find ("pauseText").GetComponent<SpriteText> ();
		Assert.True (text.IsHidden ());
		// An application pause shows the text, pauses time and cuts the camera's far plane to 1;
		// releasing Fire1 restores all three.
		s.Cam.SendMessage ("OnApplicationPause", true);
		brain.SendMessage ("OnApplicationPause", true);
		Assert.False (text.IsHidden ());
		Assert.Equal (1f, s.Cam.camera.farClipPlane);
		Assert.Equal (0f, Time.timeScale);
		Host.ReleaseButton ("Fire1");
		Host.Frame ();
		Assert.True (text.IsHidden ());
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (1000f, s.Cam.camera.farClipPlane);

		// Restart shows the loading prefab, hides the level UI and brings up a new LevelScene. SC1
		// has then been logged as loaded exactly twice, once at the start and once for the
		// restart.
		Tap (s, "PausePanel/EZPauseRestart");
		Assert.NotNull (GameObject.Find ("LoadingPrefabs"));
		Assert.False (s.UI.activeSelf);
		Assert.True (Host.Until (() => LevelScene.Current != s, 10));
		Assert.Equal ("SC1", Application.loadedLevelName);
		Assert.Equal (2, Host.Logs.Count (l => l == "LoadLevel SC1"));
		NoScriptErrors ();
	}

	[Theory]
	[InlineData (2, "EZPauseSelectLevel", 1)]
	[InlineData (2, "EZPauseHome", 4)]
	[InlineData (100, "EZPauseSelectLevel", 0)]
	public void PauseExitsGoToTheirCoverScreen (int index, string button, int screen)
	{
		LevelScene s = Racing (index);
		Tap (s, "GamingPanel/Btn_Stop");
		Tap (s, "PausePanel/" + button);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Host.Until (() => Application.loadedLevelName == "Cover", 10));
		Assert.Equal (screen, UISkip.curScene);
		NoScriptErrors ();
	}

	[Fact]
	public void ShopPacksGiveTheirGoodsAndTheMagnetIsSaved ()
	{
		LevelScene s = Racing (2);
		PlayerProfile p = StaticInfo.Profile;
		int gem = p.RedStone;
		Tap (s, "GamingPanel/Btn_Shop");
		Assert.Equal (0f, Time.timeScale);
		// Pack 1 gives 10 rockets and shows a success tip, closed by its own button.
		Tap (s, "ShopPanel/EZGameShopBtn1");
		Host.Frame ();
		Assert.Equal (10, p.RocketEjectorCount);
		Assert.Equal ("10", s.Events.rocketText.Text);
		Transform tip = s.UI.transform.Find ("BuySucceedTip(Clone)");
		tip.GetComponentInChildren<UIButton> ().Tap ();
		Host.Frames (2);
		Assert.Null (s.UI.transform.Find ("BuySucceedTip(Clone)"));
		Tap (s, "ShopPanel/EZGameShopBtn2");
		Host.Frame ();
		// After pack 2: 30000 coins, 30 rockets and 10 more of each gem. Each gem is compared with
		// the red count taken before, so they are assumed to start equal.
		Assert.Equal (new[] { 30000, 30, 10, 10, 10, 10, 10, 10 }, new[] { p.Coins, p.RocketEjectorCount, p.RedStone - gem, p.BlueStone - gem, p.GreenStone - gem, p.BlackStone - gem, p.PurpleStone - gem, p.YellowStone - gem });
		Tap (s, "ShopPanel/EZGameShopBtn3");
		Host.Frame ();
		// Buying pack 3 greys its button; a second tap buys nothing.
		Assert.Equal (new Color (0.2f, 0.2f, 0.2f, 1), s.Panels.transform.Find ("ShopPanel/EZGameShopBtn3").renderer.material.color);
		Tap (s, "ShopPanel/EZGameShopBtn3");
		Assert.False (s.Events.isBuySucceed);
		Tap (s, "ShopPanel/EZGameShopReturn");
		Assert.Equal (1f, Time.timeScale);
		// Reloading from disk checks that the magnet was saved, not just set in memory.
		StaticInfo.Profile = null;
		FileOperation.LoadProfile ();
		Assert.True (StaticInfo.Profile.isOpenMagnet);
		NoScriptErrors ();
	}

	[Fact]
	public void ReviveYesPutsTheCarBackAndNoEndsTheRun ()
	{
		LevelScene s = Start (2);
		Host.Seconds (2);
		// Zero hp brings up the revive offer and pauses the game.
		StaticInfo.HP = 0;
		Assert.True (Host.Until (() => s.Data.curRevive != null && StaticInfo.IsGamePause, 100));
		// The last bar is emptied and the car dropped below the road, so the checks below show
		// revive restoring both.
		s.Bar.UIBar_Value3.Value = 0.2f;
		s.Car.transform.position = new Vector3 (s.Car.transform.position.x, -20, 0);
		s.Data.curRevive.transform.Find ("ReviveYes").GetComponent<UIButton> ().Tap ();
		Host.Frames (2);
		Assert.Null (s.Data.curRevive);
		Assert.False (StaticInfo.IsGamePause);
		Assert.Equal (StaticInfo.MaxHP, StaticInfo.HP);
		// The car returns at the x of the second-to-last road built and above the ground.
		Assert.Equal (s.Builder.RoadList [s.Builder.RoadList.Count - 2].transform.position.x, s.Car.transform.position.x);
		Assert.True (s.Car.transform.position.y > 0);
		Assert.Equal (1f, s.Bar.UIBar_Value3.Value);
		Assert.Equal (CarControl.Player_Car.Walk, s.Ctl.CarState);

		StaticInfo.HP = 0;
		Assert.True (Host.Until (() => s.Data.curRevive != null && StaticInfo.IsGamePause, 100));
		// Declining shows the lost tip; the scene still holds SC1 after 2.4 s, and EndCount
		// follows.
		s.Data.curRevive.transform.Find ("ReviveNo").GetComponent<UIButton> ().Tap ();
		Host.Frames (2);
		Assert.NotNull (s.Data.curLostTip);
		Host.Seconds (2.4f);
		Assert.Equal ("SC1", Application.loadedLevelName);
		Assert.True (Host.Until (() => Application.loadedLevelName == "EndCount", 20));
		NoScriptErrors ();
	}

	[Fact]
	public void WinShowsTheTipThenTicksTheChecklistAndLoadsEndCount ()
	{
		// Gives the Loading scene a builder, since the win goes through it.
		Host.Scenes ["Loading"] = () => Boot.BuildLoading (new GameObject ("LoadingPrefabs"));
		LevelScene s = Start (2);
		((GameObject)Resources.Load ("UI/Gaming/Gou")).tag = "Gou";
		// The Gou tick prefab is tagged for collecting below. One lost hp fails the full-health
		// mission.
		StaticInfo.HP--;
		Assert.True (Collect (s, () => s.Data.curWinTip != null, 3000));
		// The win tip comes once the car passes 26 units beyond the last road built, with time
		// slowed to half.
		Assert.True (s.Car.transform.position.x >= s.Builder.RoadList [s.Builder.RoadList.Count - 1].transform.position.x + 26);
		Assert.Equal (0.5f, Time.timeScale);
		Assert.NotNull (s.Missions.missionObj1.transform.Find ("star"));
		System.Collections.Generic.HashSet<float> ticks = new System.Collections.Generic.HashSet<float> ();
		Assert.True (Host.Until (() => {
			// Records each tick's height above the UI on every frame until EndCount loads.
			foreach (GameObject g in GameObject.FindGameObjectsWithTag ("Gou")) ticks.Add (g.transform.position.y - s.UI.transform.position.y);
			return Application.loadedLevelName == "EndCount";
		}, 500));
		// Only two heights, 4.3 and 0 after rounding, so two checklist rows get ticks, not the
		// lost full-health one.
		Assert.Equal (new[] { 4.3f, 0f }, ticks.Select (y => (float)System.Math.Round (y, 1)).OrderByDescending (y => y));
		Assert.True (StaticInfo.Mission1Complete);
		Assert.False (StaticInfo.Mission2Complete);
		Assert.Contains ("LoadLevel Loading", Host.Logs);
		NoScriptErrors ();
	}

	static GameObject Hint (string name, params string[] parts)
	{
		GameObject h = Host.Prefab (null, name);
		foreach (string part in parts) {
			GameObject g = h;
			foreach (string n in part.Split ('/')) {
				// An existing segment is reused; a new one gets its component by name. FrameFont
				// gets text, Btn_Shop and ShopReturn get panel switchers, and GuideFrame is a
				// button only in hints named with "Jump"; everything else is a plain button.
				if (g.transform.Find (n) != null) { g = g.transform.Find (n).gameObject; continue; }
				g = Child (g, n);
				if (n == "FrameFont") g.AddComponent<SpriteText> ();
				else if (n == "Btn_Shop" || n == "ShopReturn") g.AddComponent<UIBtnChangePanel> ();
				else if (n != "GuideFrame" || name.Contains ("Jump")) g.AddComponent<UIButton> ();
				// Each GuideFrame also gets a 1 s clip named GuideFrame.
				if (n == "GuideFrame") g.AddComponent<Animation> ().AddClip (new AnimationClip { length = 1f }, "GuideFrame");
			}
		}
		return h;
	}

	// GuideGame on the level's UI with its hint prefabs, as the scene holds it.
	static GuideGame AddGuide (LevelScene s)
	{
		GuideGame g = Child (s.UI, "GuideGame").AddComponent<GuideGame> ();
		g.guideClickJump = Hint ("GuideClickJump", "GuideFrame/FrameFont");
		g.guideClickJump2 = Hint ("GuideClickJump2", "GuideFrame");
		g.guideSpeedUp = Hint ("GuideSpeedUp", "GuideFrame/FrameFont");
		g.guideSpeedUp2 = Hint ("GuideSpeedUp2");
		g.guideClickRocket = Hint ("GuideClickRocket", "GuideFrame", "Btn_Rocket");
		g.guideClickFly = Hint ("GuideClickFly", "Btn_fly");
		g.guideClickShop = Hint ("GuideClickShop", "Btn_Shop");
		g.guideClickShopBuy = Hint ("GuideClickShopBuy", "BuyButton");
		g.guideClickShopReturn = Hint ("GuideClickShopReturn", "ShopReturn");
		g.guideMagnetTip = Hint ("GuideMagnetTip", "GuideBtnYes", "GuideBtnNo");
		g.guideClickDangerous = Hint ("GuideClickDangerous", "GuideFrame/FrameFont");
		// These three hints remove themselves after a destroyTime of 5.
		foreach (GameObject h in new[] { g.guideClickRocket, g.guideClickFly, g.guideClickDangerous }) h.AddComponent<GuideObjDestroy> ().destroyTime = 5;
		g.guideNitrogenFinger = Hint ("GuideNitrogenFinger", "Finger1", "Finger2");
		g.guideNitrogenFinger.AddComponent<GuideFingerAni> ();
		// Each finger gets a renderer so its blink can be read from material alpha.
		foreach (Transform f in g.guideNitrogenFinger.transform) f.gameObject.AddComponent<Renderer> ();
		g.bar = s.Bar;
		g.fc = s.Finger;
		g.gEvent = s.Events;
		g.UIParent = s.UI;
		// The road builder raises hints through GG.
		s.Builder.GG = g;
		return g;
	}

	static Transform Shown (LevelScene s, string hint) { return s.UI.transform.Find (hint + "(Clone)"); }
	/// <summary>
	/// Two frames pass so the button's effects show.
	/// </summary>
	static void Press (LevelScene s, string hint, string button) { Shown (s, hint).Find (button).GetComponent<UIButton> ().Tap (); Host.Frames (2); }
	/// <summary>
	/// Reads the disk copy of the profile while keeping the live one in place.
	/// </summary>
	static PlayerProfile Saved () { PlayerProfile p = StaticInfo.Profile; StaticInfo.Profile = null; FileOperation.LoadProfile (); PlayerProfile d = StaticInfo.Profile; StaticInfo.Profile = p; return d; }

	// A guide level (98) whose fifth road raises the event, in slow motion.
	[Theory]
	[InlineData ("Jump", "GuideClickJump")]
	[InlineData ("SpeedUp", "GuideSpeedUp")]
	[InlineData ("StopLightning", "GuideClickJump")]
	[InlineData ("Fly", "GuideClickFly")]
	[InlineData ("Rocket", "GuideClickRocket")]
	[InlineData ("Shop", "GuideClickShop")]
	[InlineData ("CancelGold", "GuideMagnetTip")]
	public void RoadEventShowsItsHintAndTheHintsButtonActs (string ev, string hint)
	{
		// A nine-road guide level: the first road is the start, the fifth carries the tested event
		// in slow motion, and the last is the end. It is registered as XML/Guide and loaded as
		// level 98.
		string road = "<R><Name>Roads/Road1</Name><IsSafe>true</IsSafe></R>";
		Host.Register ("XML/Guide", new TextAsset { bytes = System.Text.Encoding.UTF8.GetBytes ("<Level><StartType>1</StartType><Roads IsRandom=\"false\">"
			+ road.Replace ("</R>", "<IsStartPos>true</IsStartPos></R>") + road + road + road
			+ road.Replace ("</R>", "<BirdEvent Yard=\"10\" NoText=\"false\" BirdSlow=\"true\">" + ev + "</BirdEvent></R>")
			+ road + road + road + road.Replace ("</R>", "<IsEndPos>true</IsEndPos></R>") + "</Roads></Level>") });
		// Only the Rocket case has a rocket, which it spends.
		SavedProfile (p => p.RocketEjectorCount = ev == "Rocket" ? 1 : 0);
		LevelScene s = Start (98, true);
		Assert.True (Host.Until (() => Shown (s, hint) != null, 400));
		Assert.Equal (0.5f, Time.timeScale);
		CarControl car = s.Ctl;
		switch (ev) {
		case "Jump":
			Assert.Equal ("点击屏幕 = 跳跃", Shown (s, hint).GetComponentInChildren<SpriteText> ().Text);
			Press (s, hint, "GuideFrame");
			Assert.Equal (CarControl.Car_jump.First, car.CarState_Jump);
			Host.Frames (5);
			Assert.True (s.Car.transform.position.y > LevelScene.GroundY);
			break;
		case "SpeedUp":
			Assert.Equal ("向前划 = 氮气加速", Shown (s, hint).GetComponentInChildren<SpriteText> ().Text);
			// A press at y 100 dragged to y 300 and released is a forward swipe, giving nitro
			// speed.
			Host.SetMouse (true, new Vector2 (400, 100));
			Host.Frames (2);
			Host.SetMouse (true, new Vector2 (400, 300));
			Host.Frame ();
			Host.SetMouse (false, new Vector2 (400, 300));
			Host.Frames (2);
			Assert.Equal (CarControl.Player_Car.Speed, car.CarState);
			break;
		case "StopLightning":
			Host.Frames (3);
			Assert.Equal (CarControl.Player_Car.Slow, car.CarState);
			Assert.Equal ("连点5下屏幕 = 解除闪电", Shown (s, hint).GetComponentInChildren<SpriteText> ().Text);
			// The lightning slows the car until five presses.
			for (int i = 0; i < 5; i++) Press (s, hint, "GuideFrame");
			Assert.Equal (CarControl.Player_Car.Walk, car.CarState);
			// With effects off, each repeat still brings back the same hint and needs five more
			// presses.
			StaticInfo.Profile.isOpenEffect = false;
			for (int n = 0; n < 2; n++) {
				s.Builder.GG.CreateContinuationJump ();
				Host.Frame ();
				Assert.NotNull (Shown (s, hint));
				for (int i = 0; i < 5; i++) Press (s, hint, "GuideFrame");
			}
			break;
		case "Fly":
			Assert.Equal (1, StaticInfo.Profile.FlyEjectorCount);
			Press (s, hint, "Btn_fly");
			Assert.Equal (CarControl.Player_Car.Fly, car.CarState);
			// Flying from the hint leaves the saved fly count at 1.
			Assert.Equal (1, Saved ().FlyEjectorCount);
			Host.Frames (100);
			break;
		case "Rocket":
			Assert.True (Host.Until (() => StaticInfo.IsGamePause, 300));
			// The rocket button stays hidden until the hint's own button is pressed.
			Assert.False (s.RocketButton.activeSelf);
			Press (s, hint, "Btn_Rocket");
			Assert.True (s.RocketButton.activeSelf);
			Assert.Equal (CarControl.Player_Car.RocketWalk, car.CarState);
			Assert.Equal (0, Saved ().RocketEjectorCount);
			// A danger hint clears the pause on the next frame.
			s.Builder.GG.CreateClickDangerous ("!");
			Host.Frame ();
			Assert.False (StaticInfo.IsGamePause);
			break;
		case "Shop":
			Press (s, hint, "Btn_Shop");
			Assert.True (s.Panels.transform.Find ("ShopPanel").gameObject.activeSelf);
			Assert.True (StaticInfo.IsGamePause);
			Press (s, "GuideClickShopBuy", "BuyButton");
			Assert.Equal (1, Saved ().RocketEjectorCount);
			Press (s, "GuideClickShopReturn", "ShopReturn");
			Assert.Equal ("GamingPanel", s.Panels.GetComponent<UIPanelManager> ().CurrentPanel);
			// The return hint is the last one shown, so the common checks target it.
			hint = "GuideClickShopReturn";
			break;
		case "CancelGold":
			Assert.True (StaticInfo.IsGamePause);
			Press (s, hint, "GuideBtnYes");
			Assert.True (Saved ().isOpenMagnet);
			break;
		}
		// Every case must end with its hint gone, normal time and no pause.
		Host.Frame ();
		Assert.Null (Shown (s, hint));
		Assert.Equal (1f, Time.timeScale);
		Assert.False (StaticInfo.IsGamePause);
		NoScriptErrors ();
	}

	// Level 3 of the first map opens with the nitro tip: the bars filled and the blinking finger, gone after its time.
	[Fact]
	public void NitroTipFillsTheBarsAndBlinksItsFingerUntilItExpires ()
	{
		StaticInfo.isChannel = false;
		// Loaded without Go; the nitro tip appears within 2 frames of the guide being attached.
		LevelScene s = LevelScene.Load (3);
		AddGuide (s);
		Host.Frames (2);
		Transform tip = Shown (s, "GuideClickDangerous");
		Assert.Equal ("每次氮气加速消耗一格氮气", tip.GetComponentInChildren<SpriteText> ().Text);
		// Only the sum of the five bars is checked: 5 when all are full.
		Assert.Equal (5f, s.Bar.UIBar_Value1.Value + s.Bar.UIBar_Value2.Value + s.Bar.UIBar_Value3.Value + s.Bar.UIBar_Value4.Value + s.Bar.UIBar_Value5.Value);
		Transform finger = tip.Find ("GuideNitrogenFinger(Clone)");
		System.Func<float[]> alpha = () => new[] { finger.GetChild (0).renderer.material.color.a, finger.GetChild (1).renderer.material.color.a };
		// The two fingers alternate, one fully visible and one hidden, swapping by 0.72 s.
		Assert.Equal (new[] { 1f, 0f }, alpha ());
		Host.Seconds (0.72f);
		Assert.Equal (new[] { 0f, 1f }, alpha ());
		// At half speed the tip is still up after 8.4 s and gone 0.2 s later, and time returns to
		// 1.
		Time.timeScale = 0.5f;
		Host.Seconds (8.4f);
		Assert.NotNull (Shown (s, "GuideClickDangerous"));
		Host.Seconds (0.2f);
		Assert.Null (Shown (s, "GuideClickDangerous"));
		Assert.Equal (1f, Time.timeScale);
		NoScriptErrors ();
	}

	// Pause is refused while the start lights run, before 3 s of race and during the tutorial.
	[Fact]
	public void PauseIsRefusedEarlyAndDuringTheTutorial ()
	{
		StaticInfo.isChannel = false;
		LevelScene s = LevelScene.Load (2);
		// During the start lights, Stop sets the pause flag but time runs on.
		Host.Frames (50);
		StaticInfo.Profile.isGudie3 = false;
		Tap (s, "GamingPanel/Btn_Stop");
		Assert.True (StaticInfo.IsGamePause && Time.timeScale == 1);
		s.Go ();
		// Before 3 s of race, neither Stop nor Shop stops time.
		Tap (s, "GamingPanel/Btn_Stop");
		Tap (s, "GamingPanel/Btn_Shop");
		Assert.Equal (1f, Time.timeScale);
		Host.Until (() => StaticInfo.CurrentTime >= 3);
		Host.Frame ();
		// With isGudie3 set, pause and shop are refused even after 3 s; clearing it lets Stop
		// pause.
		StaticInfo.Profile.isGudie3 = true;
		Tap (s, "GamingPanel/Btn_Stop");
		Tap (s, "GamingPanel/Btn_Shop");
		Assert.Equal (1f, Time.timeScale);
		StaticInfo.Profile.isGudie3 = false;
		Tap (s, "GamingPanel/Btn_Stop");
		Assert.Equal (0f, Time.timeScale);
		NoScriptErrors ();
	}
}
