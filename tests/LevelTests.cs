/*
 * xUnit tests that start levels through LevelScene.Load and then drive them with host frames,
 * simulated mouse input, button messages and direct trigger contacts, asserting on StaticInfo, on
 * the scene's components and on objects found by name or tag. Level 2 has a fixed road read from
 * its file, 100 is endless, 98 starts without lights, and 19 has the shark chaser. Each test ends
 * with NoScriptErrors, so any script exception during the frames fails it even when the other
 * asserts pass. Several tests change StaticInfo.Profile mid-test to switch on perks or stock.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The level scenes — start, road, car, pickups and the chaser.
public class LevelTests : GameTest
{
	/// <summary>
	/// The single screen point every tap uses.
	/// </summary>
	static readonly Vector2 Centre = new Vector2 (400, 240);

	static void Tap ()
	{
		// Press and release take one frame each, so a tap spends two frames of race time.
		Host.SetMouse (true, Centre);
		Host.Frame ();
		Host.SetMouse (false, Centre);
		Host.Frame ();
	}

	static void SwipeUp ()
	{
		// Press at y 100, drag to y 300 while held, release: three frames in all.
		Host.SetMouse (true, new Vector2 (400, 100));
		Host.Frame ();
		Host.SetMouse (true, new Vector2 (400, 300));
		Host.Frame ();
		Host.SetMouse (false, new Vector2 (400, 300));
		Host.Frame ();
	}

	static List<GameObject> Items (string prefab, float from = float.MinValue, float to = float.MaxValue)
	{
		// Matches clones of one item prefab whose x is in [from, to), half-open. For a road that
		// starts at x 40 and is 40 long, 40 to 80 picks only its items.
		return new List<GameObject> (GameObject.FindGameObjectsWithTag ("Item")).FindAll (g => g.name == prefab + "(Clone)" && g.transform.position.x >= from && g.transform.position.x < to);
	}

	/// <summary>
	/// The layer of TopCollider, the first collider in the car's list.
	/// </summary>
	static int Layer (LevelScene s) { return s.Ctl.CarAllColliders [0].layer; }

	[Fact]
	public void LevelStartRunsTheLightsThenTheRaceWithTheCarsHp ()
	{
		// A saved maximum HP of 9 and car 2 should give 9 HP, the digit 9 in the HP display and a
		// top speed of 45.
		SavedProfile (p => p.MaxHP_Boss = 9);
		SelectPlayerInit.curPlayerCar = 2;
		LevelScene s = LevelScene.Load (2);
		Host.Frames (2);
		Assert.True (StaticInfo.IsGamePause);
		Assert.Same (s.Car, StaticInfo.Player);
		Assert.Equal (9, StaticInfo.MaxHP);
		Assert.Equal (9, StaticInfo.HP);
		Assert.Equal ("Num9(Clone)", s.Data.hpParent.transform.GetChild (0).name);
		Assert.Equal ("0", s.Data.moneyText.Text);
		Assert.Equal (45f, s.Ctl.Max_CarV);
		Assert.Equal ("到达终点", s.Missions.missionFont1.Text);
		Assert.Equal ("收集10颗金币", s.Missions.missionFont2.Text);
		Assert.Equal ("保持满血", s.Missions.missionFont3.Text);
		Transform light = GameObject.Find ("StartLight(Clone)").transform;
		Host.Seconds (1.1f);
		Assert.True (s.Audio.IsPlaying ("SE_Gaming_CountDown"));
		// Three seconds after load the lights still hold the race, the car is still at x 0 and the
		// right light shows red.
		Host.Seconds (2);
		Assert.True (StaticInfo.IsGamePause);
		Assert.Equal (0f, s.Car.transform.position.x);
		Assert.Equal ("RedR(Clone)", light.Find ("RightLight").GetChild (0).name);
		Assert.True (Host.Until (() => !StaticInfo.IsGamePause, 150));
		Assert.Null (GameObject.Find ("StartLight(Clone)"));
		Host.Seconds (2);
		// Once the race starts the car covers more than 40 in two seconds, and the third mission
		// row has slid in to its hang.
		Assert.True (s.Car.transform.position.x > 40);
		Assert.True (s.Audio.IsPlaying ("BGM_BATTLE"));
		Assert.Equal (s.Missions.missionHang3.transform.position, s.Missions.missionObj3.transform.position);
		NoScriptErrors ();
	}

	[Fact]
	public void StartTypeOneStartsAtOnceUnlessAStoryShows ()
	{
		// Level 98 starts the race on the first frame with the camera move and no lights.
		LevelScene s = LevelScene.Load (98);
		Host.Frame ();
		Assert.False (StaticInfo.IsGamePause);
		Assert.True (s.Cam.animation.IsPlaying ("ACT_Camera_Move01"));
		Assert.Null (GameObject.Find ("StartLight(Clone)"));
		Assert.Equal (8, StaticInfo.HP);

		// With the story flag set, the same level stays paused and the car stays at x 0.
		StaticInfo.isGuideStory2 = true;
		LevelScene.Load (98);
		Host.Frames (10);
		Assert.True (StaticInfo.IsGamePause);
		Assert.Equal (0f, StaticInfo.Player.transform.position.x);
		NoScriptErrors ();
	}

	[Fact]
	public void FixedRoadIsBuiltFromTheFileStreamedAndEndsWithTheWinLine ()
	{
		LevelScene s = LevelScene.Load (2);
		Host.Frames (2);
		List<GameObject> roads = s.Builder.RoadList;
		// The level file gives six roads, each starting at its predecessor's EndPos, four coins on
		// the second road and a warning tip for the Road4 hazard.
		Assert.Equal (new[] { "Road1", "Road1", "Road2", "Road4", "Road1", "Road3" }, roads.ConvertAll (r => r.name.Replace ("(Clone)", "")));
		for (int i = 1; i < roads.Count; i++)
			Assert.Equal (roads [i - 1].GetComponent<RoadStatus> ().EndPos.transform.position, roads [i].transform.position);
		Assert.Equal (4, Items ("MDL_Items_01", 40, 80).Count);
		Assert.NotNull (GameObject.Find ("DangerousTip(Clone)"));
		RoadStatus hazard = roads [3].GetComponent<RoadStatus> ();
		Assert.Equal (30f, hazard.Distance);
		s.Go ();

		// The hazard waits until the car passes x 80 and collapses before x 90.
		Host.Until (() => s.Car.transform.position.x > 80);
		Assert.False (hazard.IsDestroy);
		Assert.True (Host.Until (() => hazard.IsDestroy, 30));
		Assert.True (s.Car.transform.position.x > 90);
		Assert.True (hazard.AnimObj.animation.IsPlaying ("Collapse"));

		// By the seventh road the list still holds six: the oldest is dropped, so the first starts
		// at x 40 and the last at 40 + 5 × 40 = 240.
		Assert.True (Host.Until (() => s.Builder.RoadCount == 7));
		Assert.True (s.Car.transform.position.x >= 120);
		Assert.Equal (6, roads.Count);
		Assert.Equal (40f, roads [0].transform.position.x);
		Assert.Equal (240f, roads [5].transform.position.x);

		Assert.True (Host.Until (() => s.Builder.RoadCount == 8));
		GameObject trap = GameObject.Find ("Trap1(Clone)");
		// The trap appears 40 ahead of the car, within one unit.
		Assert.Equal (s.Car.transform.position.x + 40, trap.transform.position.x, 1);

		Assert.False (s.Control.EndPosEnable);
		// The win line is enabled with the tenth road and its building appears; the win tip shows
		// once the car is at x 386 or beyond.
		Assert.True (Host.Until (() => s.Builder.RoadCount == 10));
		Assert.True (s.Control.EndPosEnable);
		Assert.NotNull (GameObject.Find ("EndBuilding(Clone)"));
		Host.Until (() => s.Car.transform.position.x > 380);
		Assert.Null (GameObject.Find ("WinTip(Clone)"));
		Assert.True (Host.Until (() => GameObject.Find ("WinTip(Clone)") != null, 30));
		Assert.True (s.Car.transform.position.x >= 386);
		NoScriptErrors ();

		string road = "<R><Name>Roads/Road1</Name></R>";
		// The next Load reads this three-road level in place of the level file, and the road count
		// then confirms it.
		Host.Register ("XML/Level", new TextAsset { bytes = System.Text.Encoding.UTF8.GetBytes ("<Level><StartType>1</StartType><Roads IsRandom=\"false\">" + road + road + road + "</Roads></Level>") });
		s = LevelScene.Load (2);
		s.Go ();
		Assert.Equal (3, s.Builder.RoadList.Count);
		Assert.True (Host.Until (() => s.Car.transform.position.x > 50, 300));
		// Fly works when the level starts with start type 1.
		s.FlyButton.SendMessage ("OnClick");
		Assert.True (Host.Until (() => s.Car.transform.position.y > 6, 200));
		NoScriptErrors ();
	}

	[Fact]
	public void EndlessRoadKeepsComingWithGoldStretchesAndRandomTraps ()
	{
		LevelScene s = LevelScene.Load (100);
		s.Go ();
		// The endless level puts the car at x 80 when the race starts.
		Assert.Equal (80f, s.Car.transform.position.x);
		Assert.True (Host.Until (() => s.Builder.RoadCount == 20, 1500));
		Assert.Equal (6, s.Builder.RoadList.Count);
		Assert.Equal (1, s.Builder.infiniteLevel);
		foreach (GameObject road in s.Builder.RoadList) {
			float x = road.transform.position.x;
			// Roads at x 600 or beyond must hold a full set of items, 8 on a straight and 5 on a
			// slope; roads before that hold fewer.
			int full = road.GetComponent<RoadStatus> ().Type == RoadStatus.RoadType.Straight ? 8 : 5;
			int items = new List<GameObject> (GameObject.FindGameObjectsWithTag ("Item")).FindAll (g => g.transform.position.x > x && g.transform.position.x < x + 40).Count;
			if (x >= 600) Assert.Equal (full, items);
			else Assert.True (items < full);
		}
		// Traps are untagged clones; within 6000 frames one must appear more than 35 ahead of the
		// car.
		Assert.True (Host.Until (() => new List<GameObject> (GameObject.FindGameObjectsWithTag ("Untagged")).Exists (g => g.name == "Trap1(Clone)" && g.transform.position.x - s.Car.transform.position.x > 35), 6000));
		NoScriptErrors ();
	}

	[Fact]
	public void CarDrivesJumpsAndDoubleJumpsOnlyWithThePerk ()
	{
		LevelScene s = LevelScene.Load (100);
		s.Go ();
		Host.Seconds (2);
		Assert.InRange (s.Ctl.Car_v, 39f, 45f);
		Tap ();
		// The first tap launches the car upward at more than 10.
		Assert.True (s.Car.rigidbody.velocity.y > 10);
		Assert.True (Host.Until (() => s.Car.rigidbody.velocity.y < 0, 60));
		float y = s.Car.transform.position.y;
		// Tapping again while falling has no effect without the perk, and no jump is counted.
		Tap ();
		Assert.True (s.Car.rigidbody.velocity.y < 0);
		Assert.Equal (0, StaticInfo.MissionJump);
		Assert.True (Host.Until (() => s.Ctl.CarState_Jump == CarControl.Car_jump.Empty, 100));

		StaticInfo.Profile.isOpenDoubleJump = true;
		// With the perk, a second tap while falling launches the car again and counts one double
		// jump.
		Tap ();
		Assert.True (Host.Until (() => s.Car.rigidbody.velocity.y < 0, 60));
		Tap ();
		Host.Frame ();
		Assert.True (s.Car.rigidbody.velocity.y > 10);
		Assert.Equal (1, StaticInfo.MissionJump);
		// The height taken after the first jump shows the car was airborne, above the ground line.
		Assert.True (y > LevelScene.GroundY);
		NoScriptErrors ();
	}

	[Fact]
	public void SwipeUpWithAFullGaugeStartsNitroThatDrainsAndRefills ()
	{
		LevelScene s = LevelScene.Load (100);
		s.Go ();
		// The swipe needs bar 5 full, which the endless race fills within 1000 frames.
		Assert.True (Host.Until (() => s.Bar.UIBar_Value5.Value >= 1, 1000));
		SwipeUp ();
		Assert.Equal (CarControl.Player_Car.Speed, s.Ctl.CarState);
		Assert.Equal (1, s.Ctl.speed_Num);
		Assert.False (s.Bar.N2oAdd);
		Host.Seconds (1);
		// Within a second bar 5 is nearly empty, bar 4 reads full and the top speed is 50.
		Assert.True (s.Bar.UIBar_Value5.Value < 0.05f);
		Assert.Equal (1f, s.Bar.UIBar_Value4.Value);
		Assert.Equal (50f, s.Ctl.Max_CarV);
		Assert.True (s.Ctl.Car_v > 45);
		// When the boost ends the car walks with a top speed of 40, and bar 5 then refills.
		Assert.True (Host.Until (() => s.Ctl.CarState == CarControl.Player_Car.Walk, 100));
		Assert.Equal (40f, s.Ctl.Max_CarV);
		Host.Seconds (1);
		Assert.True (s.Bar.N2oAdd);
		Assert.True (s.Bar.UIBar_Value5.Value > 0.2f);
		NoScriptErrors ();
	}

	[Fact]
	public void FlyLiftsTheCarAndStartsTheCooldownRocketSpendsOne ()
	{
		LevelScene s = LevelScene.Load (100);
		s.Go ();
		Host.Seconds (1);
		List<float> roads = s.Builder.RoadList.ConvertAll (r => r.transform.position.x);
		// The road under the car when it flies, so the landing distance can be measured from it.
		int near = roads.FindIndex (x => Mathf.Abs (x - s.Car.transform.position.x) <= 20);
		s.FlyButton.SendMessage ("OnClick");
		Assert.Equal (CarControl.Player_Car.Fly, s.Ctl.CarState);
		Assert.True (s.Ctl.FlyBtnCD);
		Assert.True (Host.Until (() => s.Car.transform.position.y > 6, 200));
		// A tap during the flight counts the flight mission once, and the slider just below full
		// shows the cooldown has started.
		s.FlyButton.GetComponent<UIButton> ().Tap ();
		Host.Frame ();
		Assert.Equal (1, StaticInfo.MissionFly);
		Assert.InRange (s.Data.flySlider.Value, 0.9f, 0.999f);
		Assert.True (Host.Until (() => s.Ctl.CarState == CarControl.Player_Car.Walk, 1000));
		Assert.True (s.Ctl.FlyBtnCD);
		// The flight carries the car past the start of the second road after that one, plus 50
		// times the Screen value.
		Assert.True (s.Car.transform.position.x > roads [near + 2] + s.Ctl.Screen * 50);

		UIButton rocket = s.RocketButton.GetComponent<UIButton> ();
		// With no rocket in stock the button leaves the car walking.
		rocket.Tap ();
		Host.Frame ();
		Assert.Equal (CarControl.Player_Car.Walk, s.Ctl.CarState);
		StaticInfo.Profile.RocketEjectorCount = 1;
		rocket.Tap ();
		Host.Frame ();
		// With one rocket the car rides kinematically, so Contact stops grounding it, and the
		// shown count drops to 0.
		Assert.Equal (CarControl.Player_Car.RocketWalk, s.Ctl.CarState);
		Assert.True (s.Car.rigidbody.isKinematic);
		Assert.Equal ("0", s.Events.rocketText.Text);
		Assert.True (s.Ctl.Car_all.animation.IsPlaying ("ACT_Car_XiaoSan"));
		Assert.Equal (1, StaticInfo.MissionRush);
		// Reloading the profile shows the spent rocket was saved.
		StaticInfo.Profile = null;
		FileOperation.LoadProfile ();
		Assert.Equal (0, StaticInfo.Profile.RocketEjectorCount);
		NoScriptErrors ();
	}

	[Fact]
	public void LightningSlowsUntilFiveTapsAndACrashRespawnsBlinking ()
	{
		LevelScene s = LevelScene.Load (100);
		s.Go ();
		Host.Seconds (1);
		float v = s.Ctl.Car_v;
		// The lightning coroutine is started directly, with no thunder cloud.
		s.Ctl.StartCoroutine (s.Ctl.thunderHitCar ());
		Host.Seconds (1);
		Assert.Equal (CarControl.Player_Car.Slow, s.Ctl.CarState);
		Assert.True (s.Ctl.Car_v < v - 10);
		// Four taps fill the immunity bar to 0.8 but keep the car slow; the fifth frees it, spawns
		// the end effect and removes the bar.
		for (int i = 0; i < 4; i++) Tap ();
		Assert.Equal (CarControl.Player_Car.Slow, s.Ctl.CarState);
		Assert.Equal (0.8f, GameObject.Find ("LightningImmune1").GetComponent<UIProgressBar> ().Value, 3);
		Tap ();
		Assert.Equal (CarControl.Player_Car.Walk, s.Ctl.CarState);
		Assert.NotNull (GameObject.Find ("ThunderOver(Clone)"));
		Host.Frame ();
		Assert.Null (GameObject.Find ("LightningImmune(Clone)"));

		Host.Seconds (1);
		// Setting the Hurt state by hand stands in for a crash.
		s.Ctl.CarState = CarControl.Player_Car.Hurt;
		Host.Frame ();
		Assert.True (s.Audio.IsPlaying ("DUB_CHAR_Hurt"));
		Assert.True (s.Ctl.pySystem_SmallBoom [0].GetComponent<ParticleSystem> ().isPlaying);
		Assert.True (Host.Until (() => s.Ctl.CarState == CarControl.Player_Car.Walk, 100));
		// The car respawns within one unit of a road's start, 2.5 to 3 high, protected on layer 9.
		Assert.Contains (s.Builder.RoadList, r => Mathf.Abs (r.transform.position.x - s.Car.transform.position.x) < 1);
		Assert.InRange (s.Car.transform.position.y, 2.5f, 3f);
		Assert.True (s.Ctl.God);
		Assert.Equal (9, Layer (s));
		HashSet<float> scales = new HashSet<float> ();
		// Over six frames the body's x scale takes only the values 0 and 1, which is the blinking.
		for (int i = 0; i < 6; i++) { Host.Frame (); scales.Add (s.Ctl.carBody.transform.localScale.x); }
		Assert.Equal (new HashSet<float> { 0f, 1f }, scales);
		Assert.True (Host.Until (() => !s.Ctl.God, 400));
		Assert.Equal (1f, s.Ctl.carBody.transform.localScale.x);
		// The protection ends with full scale and layer 0; with IgnoreBuilding set, a second
		// respawn ends on layer 12.
		Assert.Equal (0, Layer (s));
		s.Ctl.IgnoreBuilding = true;
		s.Ctl.CarState = CarControl.Player_Car.Hurt;
		Assert.True (Host.Until (() => s.Ctl.God, 100));
		Assert.True (Host.Until (() => !s.Ctl.God, 400));
		Assert.Equal (12, Layer (s));
		NoScriptErrors ();
	}

	[Fact]
	public void PickupsCountCoinsGemsAndBigCoins ()
	{
		LevelScene s = LevelScene.Load (2);
		s.Go ();
		List<GameObject> coins = Items ("MDL_Items_01", 40, 80);
		foreach (GameObject c in coins) s.Touch (c);
		// Touching the same coin twice counts it once: four coins give 4, not 5.
		s.Touch (coins [0]);
		Assert.True (Host.Until (() => StaticInfo.CurrentCoins == 4, 20));
		Assert.Equal (4, StaticInfo.MissionCoins);
		Host.Frame ();
		Assert.Empty (Items ("MDL_Items_01", 40, 80));

		foreach (GameObject g in Items ("MDL_Items_02")) s.Touch (g);
		foreach (GameObject g in Items ("MDL_Items_04")) s.Touch (g);
		GameObject big = Items ("MDL_Items_08") [0];
		// One big coin counts one big-coin mission at once; after 0.6 seconds red and blue gems
		// are counted and the big coin is gone.
		s.Touch (big);
		Assert.Equal (1, StaticInfo.MissionBigCoins);
		Host.Seconds (0.6f);
		Assert.Equal (1, StaticInfo.CurrentRed);
		Assert.Equal (1, StaticInfo.CurrentBlue);
		Assert.Equal (0, StaticInfo.CurrentBlack);
		Assert.Null (GameObject.Find ("MDL_Items_08(Clone)"));
		// The first road holds ten coins, bringing the total to 14.
		List<GameObject> ten = Items ("MDL_Items_01", 0, 40);
		Assert.Equal (10, ten.Count);
		foreach (GameObject c in ten) s.Touch (c);
		Assert.True (Host.Until (() => StaticInfo.CurrentCoins == 14, 20));
		NoScriptErrors ();
	}

	[Fact]
	public void MagnetPullsItemsAheadToTheCar ()
	{
		SavedProfile (p => p.isOpenMagnet = true);
		LevelScene s = LevelScene.Load (2);
		s.Go ();
		List<GameObject> coins = Items ("MDL_Items_01", 40, 80);
		Host.Until (() => s.Car.transform.position.x > 30);
		// With the car at x 30, any coin more than 10 ahead is not yet pulled.
		Assert.True (coins.TrueForAll (c => c.transform.position.x - s.Car.transform.position.x > 10 || c.GetComponent<ItemScores> ().Running));
		Host.Frames (5);
		ItemScores first = coins [0].GetComponent<ItemScores> ();
		Assert.True (first.Running);
		// Five frames later the first coin is running and within 3 of the car, while coins at x
		// 120 to 200 are untouched.
		Assert.True (Vector3.Distance (first.transform.position, s.Car.transform.position) < 3);
		Assert.False (Items ("MDL_Items_01", 120, 200).Exists (c => c.GetComponent<ItemScores> ().Running));
		NoScriptErrors ();
	}

	[Fact]
	public void ChaserFollowsClosesInAndCatchingOpensTheRevive ()
	{
		LevelScene s = LevelScene.Load (19);
		s.Go ();
		// Level 19 uses the shark as its chaser.
		GameObject shark = s.Builder.feng;
		Assert.Equal ("DaBaiSha", shark.tag);
		Host.Frame ();
		float gap = s.Car.transform.position.x - shark.transform.position.x;
		// It starts 15 to 18 behind the car and closes by 0.5 to 2 over two seconds.
		Assert.InRange (gap, 15f, 18f);
		Host.Seconds (2);
		float gap2 = s.Car.transform.position.x - shark.transform.position.x;
		Assert.InRange (gap - gap2, 0.5f, 2f);

		// Being caught sets HP to 0 and shows the revive frame within 40 frames; its yes button
		// calls EZReviveYes on the event script, and the game pauses.
		s.Touch (shark);
		Assert.Equal (0, StaticInfo.HP);
		Assert.True (s.Ctl.Long);
		Assert.True (Host.Until (() => s.Data.curRevive != null, 40));
		UIButton yes = s.Data.curRevive.transform.Find ("ReviveYes").GetComponent<UIButton> ();
		Assert.Equal ("EZReviveYes", yes.methodToInvoke);
		Assert.Same (s.Events, yes.scriptWithMethodToInvoke);
		Host.Frame ();
		Assert.True (StaticInfo.IsGamePause);
		NoScriptErrors ();
	}
}
