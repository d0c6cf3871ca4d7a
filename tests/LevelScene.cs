// Test fixture: a level scene (SC1–SC3) as the scene file holds it — the car, the cameras, the in-race UI, the road
// builder and the scene controller — plus the road, item, trap and UI prefabs the level files and level scripts load,
// and the host's ground contact for the car. LevelScene.Load(index) starts a level as the game does.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a reference to every object the fixture builds, so tests can reach the car, UI, builder
/// and controller without searching the scene by name.
/// </summary>
public class LevelScene
{
	/// <summary>
	/// Set by the scene factories that Register installs, so it points at the latest scene built.
	/// Contact reads it every frame, and Load returns it only after the frame in which the scene is
	/// built.
	/// </summary>
	public static LevelScene Current;
	/// <summary>
	/// The car's start height and the height Contact snaps it to, with a 0.01 tolerance: a car at y
	/// 0.995 is put back to 1, one at 1.2 is airborne.
	/// </summary>
	public const float GroundY = 1f;
	// The host's ground contact: while on, the car stands on the road at GroundY with its wheels grounded.
	public bool Ground = true;
	public GameObject Car, Cam, UI, Panels, RoadObj, FlyButton, RocketButton;
	public CarControl Ctl;
	public Collider CarEvent;
	public SmoothFollow Follow;
	public UIBar Bar;
	public GameUIData Data;
	public GamingEvent Events;
	public FingerControl Finger;
	public RoadBuilder Builder;
	public ScenesControler Control;
	public AudioControl Audio;
	public GameMissionInit Missions;
	public GameMissionManager MissionManager;

	static GameObject Child (GameObject p, string n) { return Boot.Child (p, n); }
	static GameObject Prefab (string path, string name = null) { return Host.Prefab (path, name); }
	/// <summary>
	/// Creates a child named n under p and returns the new component, not the child.
	/// </summary>
	static T Add<T> (GameObject p, string n) where T : Component { return Child (p, n).AddComponent<T> (); }
	/// <summary>
	/// Adds an empty clip of the given length under the given name, creating the Animation
	/// component on first use. Repeated calls on one object stack clips, as the shark's run and
	/// attack do. Returns the object so calls can nest.
	/// </summary>
	static GameObject Anim (GameObject g, string clip, float length)
	{
		(g.animation ?? g.AddComponent<Animation> ()).AddClip (new AnimationClip { length = length }, clip);
		return g;
	}
	/// <summary>
	/// One child with a ParticleSystem, wrapped in a one-element list because most fields it fills
	/// take lists; fields that take a single object use element 0.
	/// </summary>
	static List<GameObject> Particles (GameObject p, string n)
	{
		GameObject g = Child (p, n);
		g.AddComponent<ParticleSystem> ();
		return new List<GameObject> { g };
	}
	/// <summary>
	/// GameTest.Wire makes the child a button that calls the named method on script; the returned
	/// UIButton gives access to its object.
	/// </summary>
	static UIButton Button (GameObject p, string n, MonoBehaviour script, string method) { return GameTest.Wire (Child (p, n), script, method); }

	// Sets the level up as the level select and the loading screen do, then loads its scene (built at the frame's end).
	public static LevelScene Load (int index)
	{
		// An existing profile is kept, so tests that prepare one first see their values used; the
		// config is reloaded on every call.
		if (StaticInfo.Profile == null) FileOperation.LoadProfile ();
		FileOperation.LoadConfig ();
		// Worked mapping: 2 gives map 0, level 2; 19 gives map 1, level 3 (19/16, 19%16); 97 and
		// 98 give map 0; 100 gives map 0 and 101 gives map 1.
		int map = index >= 100 ? index - 100 : index >= 97 ? 0 : index / 16;
		SelectMapInit.mapTypeId = map;
		SelectLevelInit.levelId = index == 97 ? 0 : index == 98 ? 1 : index % 16;
		// 97 and 98 pick their scenes directly; any other index takes the scene of its map. SC2 is
		// what makes Build use the shark chaser.
		StaticInfo.SelectSC = index == 97 ? "SC3" : index == 98 ? "SC2" : SelectMapInit.scene [map];
		// Levels 97 and 98 force car 0, overriding any car a test chose.
		if (index >= 97 && index <= 98) SelectPlayerInit.curPlayerCar = 0;
		if (index >= 100) CoverEvent.modelType = 2;
		StaticInfo.SelectedLevelIndex = index;
		StaticInfo.CurrentLevel = FileOperation.LoadLevelFile (index);
		// Registered before loading so the scene factories exist; calling it again replaces them
		// and keeps a single Contact subscription.
		Register ();
		Application.LoadLevel (StaticInfo.SelectSC);
		// The scene is built at the end of this frame, so Current holds the new scene only after
		// it; returning earlier would give the previous one.
		Host.Frame ();
		return Current;
	}

	// Runs frames until the start (lights or camera move) has let the race go.
	public void Go () { Host.Frame (); Host.Until (() => !StaticInfo.IsGamePause, 400); }

	// Delivers the car's trigger contact (its CarEvent collider) to an object, as the physics engine would.
	public void Touch (GameObject obj) { obj.BroadcastMessage ("OnTriggerEnter", CarEvent); }

	// The prefabs the level files and level scripts name, and the three level scenes.
	public static void Register ()
	{
		// All three names share one factory; the scene builds the same objects, and Build picks
		// the chaser from StaticInfo.SelectSC.
		foreach (string sc in new[] { "SC1", "SC2", "SC3" }) Host.Scenes [sc] = () => Current = new LevelScene ().Build ();
		// Removing before adding keeps exactly one Contact handler however many times Register
		// runs, so the car is not grounded twice per frame.
		Host.FrameStarted -= Contact;
		Host.FrameStarted += Contact;
		// Each road is 40 long: its EndPos sits at local x 40, where the next road is placed, and
		// its eight points run from x 4 to 32 in steps of 4 at height 1. Road3 is the only slope.
		for (int i = 1; i <= 4; i++) {
			GameObject road = Prefab ("Roads/Road" + i);
			RoadStatus rs = road.AddComponent<RoadStatus> ();
			rs.EndPos = Child (road, "EndPos");
			rs.EndPos.transform.localPosition = new Vector3 (40, 0, 0);
			rs.Points = Child (road, "Points");
			for (int p = 1; p <= 8; p++) Child (rs.Points, "p" + p).transform.localPosition = new Vector3 (4 * p, 1, 0);
			rs.Type = i == 3 ? RoadStatus.RoadType.Slope : RoadStatus.RoadType.Straight;
			rs.pySystem = Particles (road, "Dust");
			// Road4 is the hazard: it carries a trap flag, the warning sound key and a building
			// with a one-second Collapse clip.
			if (i == 4) {
				rs.HasTrap = true;
				rs.MusicKey = "SE_Gaming_Warning";
				rs.AnimObj = Anim (Child (road, "Building"), "Collapse", 1f);
			}
		}
		// One effect prefab is shared by all eight items as their pickup effect.
		GameObject effect = Prefab (null, "GetEffect");
		for (int i = 1; i <= 8; i++) {
			GameObject item = Prefab ("Items/MDL_Items_0" + i);
			item.tag = "Item";
			item.AddComponent<BoxCollider> ().isTrigger = true;
			ItemScores s = item.AddComponent<ItemScores> ();
			// The enum value is the number in the name minus one: MDL_Items_01 is value 0,
			// MDL_Items_08 value 7.
			s.ItemType = (ItemScores.ItemTypes)(i - 1);
			s.PSObj = effect;
		}
		// The trap gets a solid box collider and no tag, which is why the endless test finds its
		// clones among Untagged objects.
		Prefab ("Traps/Trap1").AddComponent<BoxCollider> ();
		Boot.BuildLoading (Prefab ("UI/Prefabs/LoadingPrefabs"));
		Child (Prefab ("UI/Guide/GuideClickTip"), "Text").AddComponent<SpriteText> ();
		Anim (Prefab ("UI/Gaming/Gou"), "EvaluateGou", 0.5f);
		Prefab ("UI/Gaming/WinTip");
		Prefab ("UI/Gaming/LostTip");
		// The mission frame with three text rows Row0 to Row2 and a half-second MissionFrame clip.
		GameObject frame = Anim (Prefab ("UI/Gaming/Level_Frame"), "MissionFrame", 0.5f);
		GameObject rows = Child (frame, "Frame");
		for (int i = 0; i < 3; i++) Add<SpriteText> (rows, "Row" + i);
		// The revive prefab gets two bare buttons here; the method they call is set elsewhere, and
		// the chaser test checks it on the clone.
		GameObject revive = Prefab ("UI/Gaming/ReviveFrame");
		Add<UIButton> (revive, "ReviveYes");
		Add<UIButton> (revive, "ReviveNo");
		Anim (Child (revive, "ReviveFrame"), "BuyTip", 0.5f);
	}

	/// <summary>
	/// Host ground contact, run when each frame starts and doing nothing until a scene with a car
	/// exists.
	/// </summary>
	static void Contact ()
	{
		LevelScene s = Current;
		if (s == null || s.Car == null) return;
		Transform t = s.Car.transform;
		Rigidbody rb = s.Car.rigidbody;
		// A kinematic car, as during the rocket, or a car above the tolerance is never grounded,
		// and turning Ground off makes the car fall freely.
		bool on = s.Ground && !rb.isKinematic && t.position.y <= GroundY + 0.01f;
		if (on) {
			t.position = new Vector3 (t.position.x, GroundY, t.position.z);
			// Only downward speed is cleared, so the upward velocity of a jump started on the
			// ground survives the snap.
			if (rb.velocity.y < 0) rb.velocity = new Vector3 (rb.velocity.x, 0, rb.velocity.z);
		}
		// The wheels are set every frame, false whenever the car is off the ground, which is what
		// the car's jump and state logic sees.
		foreach (WheelCollider w in new[] { s.Ctl.wbl, s.Ctl.wbr, s.Ctl.wfl, s.Ctl.wfr })
			if (w != null) w.isGrounded = on;
	}

	/// <summary>
	/// Builds audio, car, cameras, UI, road builder and controller in that order; later sections
	/// hand earlier objects to their scripts, so the order matters.
	/// </summary>
	LevelScene Build ()
	{
		bool shark = StaticInfo.SelectSC == "SC2";
		// The audio: one child source per sound name.
		Audio = new GameObject ("AudioControl").AddComponent<AudioControl> ();
		// Seventeen sources, each a child named after its sound with a two-second clip; tests
		// check playback by these names.
		foreach (string n in new[] { "BGM_BATTLE", "DUB_CHAR_Hurt", "SE_CAR_Clash", "SE_CAR_Fire", "SE_CAR_Flying", "SE_CAR_SpeedUp", "SE_CAR_bomb",
			"SE_Gaming_CountDown", "SE_Gaming_ET", "SE_Gaming_Shark_Attack", "SE_Gaming_Shark_Running", "SE_Gaming_Tornado", "SE_Gaming_Warning",
			"SE_ITEM_GetStone", "SE_UFO_Attack", "SE_UFO_DianQiu_Over", "SE_UI_Public_Click" })
			Add<AudioSource> (Audio.gameObject, n).clip = new AudioClip { name = n, length = 2 };

		// The car.
		Car = new GameObject ("Player");
		Car.tag = "Player";
		Car.transform.position = new Vector3 (0, GroundY, 0);
		Car.AddComponent<Rigidbody> ().mass = 100;
		GameObject body = Child (Car, "Car_all");
		body.tag = "cars";
		Anim (body, "ACT_Car_XiaoSan", 1f);
		Anim (body, "LongJuanFeng_Car", 1f);
		Anim (body, "LongJuanFeng_Car_PaoChe", 1f);
		GameObject top = Child (Car, "TopCollider");
		top.AddComponent<BoxCollider> ().isTrigger = true;
		GameObject ev = Child (Car, "CarEvent");
		ev.tag = "CarEvent";
		// The trigger collider that Touch delivers, standing in for the car's physics contacts.
		CarEvent = ev.AddComponent<BoxCollider> ();
		CarEvent.isTrigger = true;
		Child (Car, "Effect_CarPoint");
		Ctl = Car.AddComponent<CarControl> ();
		Ctl.Car_all = body;
		Ctl.carBody = Child (body, "Body");
		Ctl.carBody.AddComponent<Renderer> ();
		Ctl.carColliderTop = top.AddComponent<CarBodyCollider_TopDetection> ();
		// TopCollider comes first, and the tests read the car's layer from this first entry.
		Ctl.CarAllColliders = new List<GameObject> { top, ev };
		WheelCollider[] wc = new WheelCollider[4];
		GameObject[] wheel = new GameObject[4];
		string[] wn = { "LeftFront", "RightFront", "LeftRear", "RightRear" };
		// Index 0 to 3 follows the names: front left, front right, rear left, rear right, mapped
		// to wfl, wfr, wbl, wbr below.
		for (int i = 0; i < 4; i++) {
			wc [i] = Add<WheelCollider> (Car, "Collider_" + wn [i]);
			wheel [i] = Child (body, "Wheel_" + wn [i]);
			wheel [i].AddComponent<Renderer> ();
			wheel [i].AddComponent<carWheelsCollider> ().CorrespondingCollider = wc [i];
		}
		Ctl.wfl = wc [0]; Ctl.wfr = wc [1]; Ctl.wbl = wc [2]; Ctl.wbr = wc [3];
		Ctl.CarWheel_LeftFront = wheel [0]; Ctl.CarWheel_RightFront = wheel [1]; Ctl.CarWheel_LeftRear = wheel [2]; Ctl.CarWheel_RightRear = wheel [3];
		Ctl.material_new = new Material[] { new Material { name = "Rocket" } };
		Ctl.smoke_left = Particles (Car, "SmokeL") [0];
		Ctl.smoke_right = Particles (Car, "SmokeR") [0];
		Ctl.smoke_left_Beach = Particles (Car, "SmokeL_Beach") [0];
		Ctl.smoke_right_Beach = Particles (Car, "SmokeR_Beach") [0];
		Ctl.smoke_left_Desert = Particles (Car, "SmokeL_Desert") [0];
		Ctl.smoke_right_Desert = Particles (Car, "SmokeR_Desert") [0];
		Ctl.Fly_Jets = new List<GameObject> { Child (Car, "FlyJet") };
		Ctl.Thunder_HitCars = Particles (Car, "ThunderHit");
		Ctl.pySystem_BigBoom = Particles (Car, "BigBoom");
		Ctl.pySystem_SmallBoom = Particles (Car, "SmallBoom");
		Ctl.pySystem_Fire = Particles (Car, "Fire");
		Ctl.pySystem_Smoke = Particles (Car, "Smoke");
		Ctl.pySystem_N2o_level_1 = Particles (Car, "N2o1");
		Ctl.pySystem_N2o_level_2 = Particles (Car, "N2o2");
		Ctl.pySystem_N2o_level_3 = Particles (Car, "N2o3");
		Ctl.speedLevel_1 = Particles (Car, "Speed1");
		Ctl.speedLevel_2 = Particles (Car, "Speed2");
		Ctl.speedLevel_3 = Particles (Car, "Speed3");
		Ctl.speedLevel_1_Line = new List<GameObject> { Child (Car, "Line1") };
		Ctl.speedLevel_2_Line = new List<GameObject> { Child (Car, "Line2") };
		Ctl.speedLevel_3_Line = new List<GameObject> { Child (Car, "Line3") };
		Ctl.QibaoPre = Prefab (null, "Qibao");
		Ctl.Thunder_Over_Pre = Prefab (null, "ThunderOver");
		Ctl.Jumping_effPre = Prefab (null, "JumpEffect");
		Ctl.RocketPre = Prefab (null, "Rocket");
		Ctl.Rocket_StarLinghtpre = Prefab (null, "RocketStarLight");

		// The level camera, the render camera found by name, and the UI camera.
		Cam = new GameObject ("SanceCamera");
		Cam.tag = "MainCamera";
		Cam.transform.position = new Vector3 (6, 7, -15);
		Cam.AddComponent<Camera> ();
		// Four camera clips of one second, including the start move that level 98 plays.
		foreach (string c in new[] { "ACT_Camera_Move01", "ACT_Camera_UpDown", "Camera_ZhenDong_Xiao", "Camera_ZhenDong_Zhong" }) Anim (Cam, c, 1f);
		Follow = Cam.AddComponent<SmoothFollow> ();
		Follow.target = Car.transform;
		Follow.BaoBoLi = Anim (Child (Cam, "BaoBoLi"), "BaoBoLi", 0.5f);
		// A child named Main Camera as the render camera that is found by name.
		Add<Camera> (Cam, "Main Camera");
		GameObject goldPoint = new GameObject ("GoldPoint");
		// The gold point follows through the camera's SmoothFollow and hosts the gold effect point
		// the road builder uses.
		goldPoint.transform.position = new Vector3 (10, 8, 0);
		goldPoint.AddComponent<GoldPointFollow> ().SF = Follow;
		GameObject goldEff = Child (goldPoint, "GoldEffPoint");

		// The in-race UI.
		UI = new GameObject ("UI");
		// The UI root sits at z 100, and the mission hangs and rows below are placed relative to
		// it.
		UI.transform.position = new Vector3 (0, 0, 100);
		Add<Camera> (UI, "UICamera").orthographic = true;
		GameObject barObj = Child (UI, "UIBarScrpit");
		Bar = barObj.AddComponent<UIBar> ();
		Bar.UI_Bar1 = Child (barObj, "Bar1"); Bar.UI_Bar2 = Child (barObj, "Bar2"); Bar.UI_Bar3 = Child (barObj, "Bar3");
		Bar.UI_Bar4 = Child (barObj, "Bar4"); Bar.UI_Bar5 = Child (barObj, "Bar5");
		foreach (GameObject b in new[] { Bar.UI_Bar1, Bar.UI_Bar2, Bar.UI_Bar3, Bar.UI_Bar4, Bar.UI_Bar5 }) b.AddComponent<UIProgressBar> ();

		Panels = Child (UI, "UIPanelManager");
		Panels.AddComponent<UIPanelManager> ();
		GameObject gaming = Child (Panels, "GamingPanel");
		GameObject pause = Child (Panels, "PausePanel");
		GameObject shop = Child (Panels, "ShopPanel");

		GameObject evObj = Child (UI, "UIEvent");
		Events = evObj.AddComponent<GamingEvent> ();
		Finger = evObj.AddComponent<FingerControl> ();
		Finger.uibar = Bar;
		Events.uibar = Bar;
		Events.gamePanel = gaming;
		Events.uiParent = UI;
		Events.rocketText = Add<SpriteText> (gaming, "RocketCount");
		Events.exitGame = Prefab (null, "ExitGame");
		Add<UIButton> (Events.exitGame, "ExitYes");
		Add<UIButton> (Events.exitGame, "ExitNo");
		Anim (Events.exitGame, "ExitGame", 0.5f);

		// Stop and Shop open their panels through UIBtnChangePanel, which calls EZStop or
		// EZGameShop on the event script.
		foreach (string[] b in new[] { new[] { "Btn_Stop", "EZStop" }, new[] { "Btn_Shop", "EZGameShop" } }) {
			UIBtnChangePanel cp = Child (gaming, b [0]).AddComponent<UIBtnChangePanel> ();
			cp.scriptWithMethodToInvoke = Events;
			cp.methodToInvoke = b [1];
		}
		FlyButton = Button (gaming, "Btn_fly", Events, "EZCarFly").gameObject;
		FlyButton.AddComponent<Btn_FlyScript> ();
		RocketButton = Button (gaming, "Btn_Rocket", Events, "EZCarRocket").gameObject;
		GameObject rocketPenssz = Child (gaming, "RocketPenssz");
		Button (gaming, "Btn_Jump", Events, "EZPlayerJump").gameObject.AddComponent<Btn_JumpScrip> ();
		// The pause and shop buttons are named after the event method each calls.
		foreach (string m in new[] { "EZPauseReturn", "EZPauseRestart", "EZPauseSelectLevel", "EZPauseHome", "EZReload" }) Button (pause, m, Events, m);
		foreach (string m in new[] { "EZGameShopBtn1", "EZGameShopBtn2", "EZGameShopBtn3", "EZGameShopReturn" }) Button (shop, m, Events, m);
		GamePauseInit pi = pause.AddComponent<GamePauseInit> ();
		pi.missionFont1 = Add<SpriteText> (pause, "Goal1"); pi.missionFont2 = Add<SpriteText> (pause, "Goal2"); pi.missionFont3 = Add<SpriteText> (pause, "Goal3");
		GameShopData gs = shop.AddComponent<GameShopData> ();
		gs.gEvent = Events;
		// Found by name, so it depends on the shop buttons having been created above.
		gs.gameShopButton = shop.transform.Find ("EZGameShopBtn3").gameObject;
		gs.gameShopButton.AddComponent<Renderer> ();
		gs.buySueeccdTip = Prefab (null, "BuySucceedTip");
		Add<UIButton> (gs.buySueeccdTip, "Ok");
		// Pause and shop are fully built and then switched off, so their scripts exist but stay
		// inactive until shown.
		pause.SetActiveRecursively (false);
		shop.SetActiveRecursively (false);

		// The mission panel: three rows sliding in to their hangs.
		Missions = Child (gaming, "MissionPanel").AddComponent<GameMissionInit> ();
		GameObject[] hang = new GameObject[3], row = new GameObject[3], star = new GameObject[3];
		SpriteText[] font = new SpriteText[3];
		for (int i = 0; i < 3; i++) {
			hang [i] = Child (Missions.gameObject, "Hang" + i);
			// Hang i sits at UI plus (-20, 10-3i, 0) and its row starts 30 further left; for i 2
			// that is (-20, 4, 100) and (-50, 4, 100). The rows slide in to their hangs.
			hang [i].transform.position = UI.transform.position + new Vector3 (-20, 10 - 3 * i, 0);
			row [i] = Child (Missions.gameObject, "Mission" + i);
			row [i].transform.position = UI.transform.position + new Vector3 (-50, 10 - 3 * i, 0);
			Child (row [i], "MissionFrame1");
			font [i] = Add<SpriteText> (row [i], "Font");
			star [i] = Child (hang [i], "StarHang");
		}
		Missions.missionHang1 = hang [0]; Missions.missionHang2 = hang [1]; Missions.missionHang3 = hang [2];
		Missions.missionObj1 = row [0]; Missions.missionObj2 = row [1]; Missions.missionObj3 = row [2];
		Missions.missionFont1 = font [0]; Missions.missionFont2 = font [1]; Missions.missionFont3 = font [2];
		Missions.starHang1 = star [0]; Missions.starHang2 = star [1]; Missions.starHang3 = star [2];
		Missions.missionFrame1 = Prefab (null, "MissionFrame1");
		Missions.missionFrame = Prefab (null, "MissionFrame2");
		Missions.missionStar = Prefab (null, "MissionStar");
		Missions.item = Child (Missions.gameObject, "Item");

		// The mission banner and the small missions.
		MissionManager = Child (UI, "MissionManager").AddComponent<GameMissionManager> ();
		MissionManager.bigHang = Child (UI, "BigHang");
		MissionManager.smallHang = Child (UI, "SmallHang");
		MissionManager.bigMission = Prefab (null, "BigMission");
		Child (MissionManager.bigMission, "Plaint");
		Add<SpriteText> (MissionManager.bigMission, "Font");
		MissionManager.bigMission.AddComponent<GameBigMission> ();
		GameObject small = MissionManager.smallMissions = Prefab (null, "SmallMission");
		small.AddComponent<Renderer> ();
		GameSmallMission gsm = small.AddComponent<GameSmallMission> ();
		gsm.plaint = Child (small, "Plaint");
		gsm.gou = Child (small, "Gou");
		gsm.font = Add<SpriteText> (small, "Font");

		// The race data: HP digits, coins, start lights, tips and the fly and rocket buttons.
		GameObject dataObj = Child (UI, "GameUIData");
		Data = dataObj.AddComponent<GameUIData> ();
		Events.uiData = Data;
		Data.gEvent = Events;
		Data.UIParent = UI;
		Data.gmm = MissionManager;
		Data.gamingPanel = gaming;
		Data.missionInit = Missions;
		Data.hpParent = Child (gaming, "HP");
		Data.hpNums = new GameObject[10];
		// Num0 to Num9, indexed by digit; nums shares the same array.
		for (int i = 0; i < 10; i++) Data.hpNums [i] = Prefab (null, "Num" + i);
		Data.nums = Data.hpNums;
		Data.moneyText = Add<SpriteText> (gaming, "Coins");
		Data.timeParent = Child (gaming, "Time");
		Data.rocketButton = RocketButton;
		Data.flyButton = FlyButton;
		Data.flySlider = FlyButton.AddComponent<UISlider> ();
		Data.rocketPenssz = rocketPenssz;
		Data.startLight = Prefab (null, "StartLight");
		// Each of the three start lights gets an Off child.
		foreach (string l in new[] { "LeftLight", "CentreLight", "RightLight" }) Child (Child (Data.startLight, l), "Off");
		Data.greenLightL = Prefab (null, "GreenL"); Data.greenLightC = Prefab (null, "GreenC"); Data.greenLightR = Prefab (null, "GreenR");
		Data.redLightL = Prefab (null, "RedL"); Data.redLightC = Prefab (null, "RedC"); Data.redLightR = Prefab (null, "RedR");
		Data.good = Prefab (null, "Good");
		Data.perfect = Prefab (null, "Perfect");
		// ChallengeSucceed has a zero-length clip.
		Data.challengeSucceed = Anim (Prefab (null, "ChallengeSucceed"), "Clip", 0f);
		Data.newRecord = Prefab (null, "NewRecord");
		Data.evaluateClip = new AnimationClip { length = 1f };
		Data.newShowFlyClip = new AnimationClip { length = 2f };
		Data.newShowRocketClip = new AnimationClip { length = 2f };
		Data.dangerousTip = Prefab (null, "DangerousTip");
		Data.lightningImmune = Prefab (null, "LightningImmune");
		Add<UIProgressBar> (Data.lightningImmune, "LightningImmune1");

		// The road builder with the chaser of this scene, the UFO point and the finish building.
		RoadObj = new GameObject ("RoadBuilder");
		Builder = RoadObj.AddComponent<RoadBuilder> ();
		// The car's InitObj is the road builder's object.
		Ctl.InitObj = RoadObj;
		Builder.player = Car;
		Builder.GameUI = Data;
		Builder.GoldPoint = goldPoint;
		Builder.GoldEFFPoint = goldEff;
		Builder.PreEndBuilding = Prefab (null, "EndBuilding");
		Builder.UFOPoint = new GameObject ("UFOPoint");
		FollowCarmera_x ufoCam = Add<FollowCarmera_x> (Builder.UFOPoint, "UFOCamera");
		ufoCam.ufopre = Anim (Prefab (null, "UFO"), "ACT_Item_UFO", 3f);
		ufoCam.ufopre.AddComponent<Thunder> ().DianQiupre = Prefab (null, "DianQiu");
		// SC2 uses the shark prefab, the other scenes the tornado; the tag repeats the prefab name
		// and the chaser test checks it.
		GameObject feng = Builder.LongJuanFengpre = Prefab (null, shark ? "DaBaiSha" : "LongJuanFeng");
		feng.tag = shark ? "DaBaiSha" : "LongJuanFeng";
		feng.AddComponent<BoxCollider> ().isTrigger = true;
		LongJunFeng lj = feng.AddComponent<LongJunFeng> ();
		// The shark's trigger script sits on the Shark child and points back at the root, with
		// stacked run and attack clips and one attack particle.
		if (shark) {
			GameObject sy = Child (feng, "Shark");
			sy.AddComponent<BoxCollider> ().isTrigger = true;
			lj.SY = sy.AddComponent<ShaYu> ();
			lj.SY.Root = feng;
			lj.SY.AnimObj = Anim (Anim (sy, "ACT_SC2_DaBaiSha_Run", 1f), "ACT_SC2_DaBaiSha_Attack", 1f);
			lj.SY.AttackEff = Particles (sy, "Attack").ToArray ();
		}

		// The scene controller.
		Control = new GameObject ("ScenesControler").AddComponent<ScenesControler> ();
		Control.GameData = Data;
		Control.AC = Audio;
		Control.builder = Builder;
		Control.Bar = Bar;
		return this;
	}
}
