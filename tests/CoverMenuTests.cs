/*
 * Drives the Cover scene's menus from start to finish. Each test boots through Loading with Open,
 * which installs a Cover builder that picks the start screen and stores the LeavePrefabs it builds
 * in lp. The test then sends button messages to the screen scripts or taps UIButtons, steps Host
 * frames, and asserts on lp.curPrefabs, static game state and Host's logged calls. lp is shared by
 * the helpers and tests, and is cleared whenever a test must wait for a new Cover build. Every
 * test ends with NoScriptErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The Cover scene's menus — title, settings, quit, screen switching, map select, level select.
public class CoverMenuTests : GameTest
{
	/// <summary>
	/// Set only by the installed Cover builder, so null means no Cover has been built since it was
	/// last cleared.
	/// </summary>
	LeavePrefabs lp;

	// Boots through the Loading scene into Cover, whose LeavePrefabs opens the given screen (4: the title).
	GameObject Open (int screen = 4)
	{
		// Clearing lp first means the wait below can only pass on the Cover built for this call,
		// not on one left by an earlier Open in the same test.
		lp = null;
		StaticInfo.isChannel = true;
		// Runs when Cover loads: it sets the screen LeavePrefabs opens, 0 for map select, 1 for
		// level select and 4 for the title in these tests, then keeps the result in lp.
		Host.Scenes ["Cover"] = () => { UISkip.curScene = screen; lp = CoverScreens.Build (); };
		Boot.BuildLoading (new GameObject ("LoadingPrefabs"));
		Assert.True (Host.Until (() => lp != null && lp.curPrefabs != null, 10));
		return lp.curPrefabs;
	}
	static Transform Find (GameObject root, string path) { return root.transform.Find (path); }
	/// <summary>
	/// A path that matches no child makes Find return null and the GetComponent call throw, so a
	/// renamed child fails the test here. One frame is stepped after the tap.
	/// </summary>
	static void Tap (GameObject root, string path) { Find (root, path).GetComponent<UIButton> ().Tap (); Host.Frame (); }
	/// <summary>
	/// The first child of each switch is the Sure object that CoverScreens gives a Renderer, so
	/// this reads its material alpha: 1 while the switch is on, 0 after it is turned off.
	/// </summary>
	static float Alpha (GameObject setup, string s) { return Find (setup, s).GetChild (0).renderer.material.color.a; }
	/// <summary>
	/// A press and a release at the same point, each in its own frame, at y 240.
	/// </summary>
	static void Touch (float x)
	{
		Host.SetMouse (true, new Vector2 (x, 240));
		Host.Frame ();
		Host.SetMouse (false, new Vector2 (x, 240));
		Host.Frame ();
	}
	/// <summary>
	/// Held while moving from x 690 to 680 and then to the target, one frame each, released at the
	/// target, then 30 frames for the strip to come to rest.
	/// </summary>
	static void Drag (float to)
	{
		foreach (float x in new[] { 690f, 680f, to }) { Host.SetMouse (true, new Vector2 (x, 240)); Host.Frame (); }
		Host.SetMouse (false, new Vector2 (to, 240));
		Host.Frames (30);
	}

	[Fact]
	public void StoryButtonOpensMapSelectWhileEndlessAndGarageAreRefused ()
	{
		GameObject cover = Open ();
		CoverEvent ce = cover.GetComponent<CoverEvent> ();
		// Waits for the cover music to start before any button is sent.
		Assert.True (Host.Until (() => ce.ac.source [0].isPlaying, 20));
		Assert.Equal ("点击进入", Find (cover, "GuideTip(Clone)/Text").GetComponent<SpriteText> ().Text);
		// These two buttons must leave the cover screen in place and modelType at 0.
		ce.SendMessage ("EZBtn2");
		ce.SendMessage ("EZBtn3");
		Host.Frames (3);
		Assert.Same (cover, lp.curPrefabs);
		Assert.Equal (0, CoverEvent.modelType);

		ce.SendMessage ("EZBtn1");
		Assert.True (Host.Until (() => lp.curPrefabs.name == "SelectMapPrefabs", 5));
		Host.Frame ();
		// The destroyed cover converts to false through the Object bool operator, because the
		// destroyed flag counts as null.
		Assert.False (cover);
		Assert.Equal ("BMG2", ce.ac.source [0].clip.name);
		NoScriptErrors ();
	}

	[Fact]
	public void SettingsSwitchesAreSavedReadBackAndMuteTheAudio ()
	{
		CoverEvent ce = Open ().GetComponent<CoverEvent> ();
		ce.SendMessage ("EZSetup");
		GameObject setup = Find (lp.curPrefabs, "CoverSetup(Clone)").gameObject;
		// Each switch starts on, at alpha 1, and one tap turns it off, at alpha 0.
		foreach (string s in new[] { "Music", "Sound", "Effect" }) {
			Assert.Equal (1f, Alpha (setup, s));
			Tap (setup, s);
			Assert.Equal (0f, Alpha (setup, s));
		}
		Assert.True (ce.ac.source [0].mute && ce.ac.GetSource ("Eff1").mute && ce.ac.GetSource ("Eff3").mute);

		// The reset and the null Profile make the next Open load the profile again, so the three
		// false flags prove the taps were saved.
		Host.Reset ();
		StaticInfo.Profile = null;
		ce = Open ().GetComponent<CoverEvent> ();
		Assert.False (StaticInfo.Profile.isPlayMusic || StaticInfo.Profile.isPlaySound || StaticInfo.Profile.isOpenEffect);
		Assert.True (ce.ac.source [0].mute && ce.ac.GetSource ("Eff2").mute);
		ce.SendMessage ("EZSetup");
		setup = Find (lp.curPrefabs, "CoverSetup(Clone)").gameObject;
		Assert.Equal (0f, Alpha (setup, "Effect"));
		Tap (setup, "Music");
		Tap (setup, "Sound");
		Assert.False (ce.ac.source [0].mute || ce.ac.GetSource ("Eff2").mute);
		Assert.True (StaticInfo.Profile.isPlayMusic && StaticInfo.Profile.isPlaySound);
		// One more frame is stepped before checking that the settings panel has gone.
		Tap (setup, "Return");
		Host.Frame ();
		Assert.Null (Find (lp.curPrefabs, "CoverSetup(Clone)"));
		NoScriptErrors ();
	}

	[Fact]
	public void ExitYesQuitsFromCoverAndReturnsToCoverFromAScreen ()
	{
		CoverEvent ce = Open ().GetComponent<CoverEvent> ();
		Application.platform = RuntimePlatform.Android;
		// Escape is pressed once for each answer: ExitNo must do nothing, then ExitYes must
		// produce exactly one Host call, Application.Quit.
		foreach (string answer in new[] { "ExitNo", "ExitYes" }) {
			Host.PressKey (KeyCode.Escape);
			Host.Frame ();
			GameObject exit = GameObject.Find ("ExitGame(Clone)");
			Assert.Equal ("是否退出游戏？", Find (exit, "ExitFont").GetComponent<SpriteText> ().Text);
			Tap (exit, answer);
			Host.Frame ();
		}
		Assert.Equal ("Application.Quit", Host.Calls.Single ());
		Assert.Equal ("OnEnd", TalkingDataGA.Calls.Last ());

		Application.platform = RuntimePlatform.WindowsEditor;
		ce.SendMessage ("EZBtn1");
		Assert.True (Host.Until (() => lp.curPrefabs.name == "SelectMapPrefabs", 5));
		GameObject map = lp.curPrefabs;
		Host.Frame ();
		map.GetComponent<MapEvent> ().CreateExitGame ();
		Tap (GameObject.Find ("MapExit(Clone)"), "ExitYes");
		Host.Frame ();
		// Two Cover loads: the boot in Open and the return from the map exit dialog.
		Assert.Equal (2, Host.Logs.Count (l => l == "LoadLevel Cover"));
		Assert.False (map);
		Assert.True (Host.Until (() => lp.curPrefabs != null && lp.curPrefabs.name == "CoverPrefabs", 3));

		// After a level: the end screen's Garage opens the garage; its exit dialog's Yes opens the title screen.
		EndTests.Start ();
		Buy ();
		// From here on, each Cover load builds ShopScreens and stores the result in lp.
		Host.Scenes ["Cover"] = () => lp = ShopScreens.Build ();
		EndTests.Run (3, 5, false, false, 100);
		GameObject.Find ("End_Garage").GetComponent<UIButton> ().Tap ();
		// lp is cleared before each wait, so the wait passes only once the Cover builder has run
		// again.
		lp = null;
		Assert.True (Host.Until (() => lp != null && lp.curPrefabs != null && lp.curPrefabs.name == "CarGaragePrefabs", 10));
		lp.curPrefabs.GetComponent<CarGarageEvent> ().CreateExitGame ();
		lp = null;
		Tap (GameObject.Find ("GarageExit(Clone)"), "ExitYes");
		Assert.True (Host.Until (() => lp != null && lp.curPrefabs != null && lp.curPrefabs.name == "CoverPrefabs", 5));
		NoScriptErrors ();
	}

	[Fact]
	public void LeavePrefabsOpensTheNamedScreenAndHandlersSwapIt ()
	{
		// Starting at level select, EZReturn goes back one screen at a time, level to map to
		// cover, and each screen left behind is destroyed.
		GameObject level = Open (1);
		Assert.Equal ("SelectLevelPrefabs", level.name);
		level.SendMessage ("EZReturn");
		Host.Frame ();
		GameObject map = lp.curPrefabs;
		Assert.Equal ("SelectMapPrefabs", map.name);
		Assert.False (level);
		map.SendMessage ("EZReturn");
		Host.Frame ();
		Assert.Equal ("CoverPrefabs", lp.curPrefabs.name);
		Assert.False (map);
		NoScriptErrors ();
	}

	/// <summary>
	/// Star count text for theme i, under the StarText clone that map select adds to that theme.
	/// </summary>
	static string StarText (GameObject map, int i) { return Find (map, "List/theme" + i + "/StarText(Clone)/Text").GetComponent<SpriteText> ().Text; }

	[Fact]
	public void MapSelectShowsLocksAndStarsSelectsThenConfirms ()
	{
		// Theme 1 is unlocked at level 0. Theme 0 has 3 + 2 = 5 stars and theme 1 has 1, which
		// gives "5/48" and "1/48" below.
		SavedProfile (p => { p.LevelLock [1, 0] = false; p.StarCount [0, 0] = 3; p.StarCount [0, 1] = 2; p.StarCount [1, 0] = 1; });
		GameObject map = Open (0);
		Assert.Equal ("5/48", StarText (map, 0));
		Assert.Equal ("1/48", StarText (map, 1));
		Assert.Equal ("36", StarText (map, 2));
		Assert.Null (Find (map, "List/theme1/Lock(Clone)"));
		Assert.NotNull (Find (map, "List/theme2/Lock(Clone)"));
		// Transform.Find still finds the inactive Ranking button, and tapping it opens the ranking
		// screen.
		Assert.False (Find (map, "Ranking").gameObject.activeSelf);
		Tap (map, "Ranking");
		Host.Frame ();
		Assert.Equal ("RankingPrefabs", lp.curPrefabs.name);

		map = Open (0);
		// Two taps on the locked theme2 leave the screen unchanged. On theme1, the first tap
		// selects it (map id 1, scene SC2) and the second opens level select.
		Tap (map, "List/theme2");
		Tap (map, "List/theme2");
		Host.Frame ();
		Assert.Same (map, lp.curPrefabs);
		Tap (map, "List/theme1");
		Assert.Equal (1, SelectMapInit.mapTypeId);
		Assert.Equal ("SC2", StaticInfo.SelectSC);
		Assert.Same (map, lp.curPrefabs);
		Tap (map, "List/theme1");
		Host.Frame ();
		Assert.Equal ("SelectLevelPrefabs", lp.curPrefabs.name);
		Assert.False (map);
		Tap (lp.curPrefabs, "Glide/frame0");
		Assert.Equal (16, StaticInfo.SelectedLevelIndex);
		Assert.Equal ("SC2", StaticInfo.SelectSC);
		NoScriptErrors ();
	}

	[Fact]
	public void TappingAnOpenLevelTwiceLoadsIt ()
	{
		// Level 1 of theme 0 is unlocked, and level 0 has two stars, so two Star clones are
		// expected on card 0.
		SavedProfile (p => { p.LevelLock [0, 1] = false; p.StarCount [0, 0] = 2; });
		GameObject level = Open (1);
		SelectLevelInit init = level.GetComponent<SelectLevelInit> ();
		Assert.Equal (2, Find (level, "Glide/frame0").Cast<Transform> ().Count (t => t.name == "Star(Clone)"));
		Assert.Null (Find (level, "Glide/frame1/Lock(Clone)"));
		Assert.NotNull (Find (level, "Glide/frame2/Lock(Clone)"));

		// By the layout in CoverScreens, card 1 sits at screen x 140 + 180 = 320. The first touch
		// selects it and the second starts the level.
		Touch (320);
		Assert.Equal (1, init.curFrameId);
		Assert.False (init.isInGame);
		Touch (320);
		Assert.Equal (1, SelectLevelInit.levelId);
		Assert.Equal (98, StaticInfo.SelectedLevelIndex);
		Assert.Equal ("SC2", StaticInfo.SelectSC);
		Assert.True (Host.Until (() => lp.curPrefabs.name == "LoadingPrefabs", 30));
		Assert.True (Host.Until (() => Application.loadedLevelName == "SC2", 5));
		// The level that was loaded must have the same number of roads as level file 98.
		Assert.Equal (FileOperation.LoadLevelFile (98).Roads.Count, StaticInfo.CurrentLevel.Roads.Count);
		NoScriptErrors ();
	}

	[Fact]
	public void LockedLevelsAreRefusedAndTheFirstLevelIsTheTutorial ()
	{
		GameObject level = Open (1);
		SelectLevelInit init = level.GetComponent<SelectLevelInit> ();
		// Card 2 at screen x 140 + 2 × 180 = 500 is locked. Neither a tap nor two touches may
		// start it, show Coming soon or change levelId.
		Tap (level, "Glide/frame2");
		Touch (500);
		Touch (500);
		Host.Frame ();
		Assert.False (init.isInGame || level.GetComponent<LevelEvent> ().btnGo.animation.isPlaying);
		Assert.Null (Find (level, "Comingsoon(Clone)"));
		Assert.Equal (0, SelectLevelInit.levelId);

		// Card 0 selects index 97 in SC3 with car 0 and the first story guide. EZReturn afterwards
		// leaves the screen in place while SC3 loads.
		Tap (level, "Glide/frame0");
		Assert.Equal (97, StaticInfo.SelectedLevelIndex);
		Assert.Equal ("SC3", StaticInfo.SelectSC);
		Assert.Equal (0, SelectPlayerInit.curPlayerCar);
		Assert.True (StaticInfo.isGuideStory1);
		level.SendMessage ("EZReturn");
		Assert.Same (level, lp.curPrefabs);
		Assert.True (Host.Until (() => Application.loadedLevelName == "SC3", 5));
		NoScriptErrors ();
	}

	[Fact]
	public void DraggedStripSnapsThenCard8ShowsComingSoonAndCard7Loads ()
	{
		// Levels 1 to 7 of theme 0 are unlocked, so card 8 remains locked.
		SavedProfile (p => { for (int l = 1; l < 8; l++) p.LevelLock [0, l] = false; });
		GameObject level = Open (1);
		SelectLevelInit init = level.GetComponent<SelectLevelInit> ();
		// The guide tip is dismissed first, before dragging the strip.
		Tap (level, "GuideTip(Clone)");
		Drag (0);
		Assert.Equal (-98f, init.glide.transform.position.x, 3);
		Drag (480);
		Assert.Equal (-134f, init.glide.transform.position.x, 3);

		// With the strip at x -134, card 8 is at world x -134 + 8 × 18 = 10, which is screen 400 +
		// 100 = 500. Card 7 is at -8, which is screen 320.
		Touch (500);
		Touch (500);
		Assert.Equal (8, init.curFrameId);
		Assert.False (init.isInGame);
		Assert.NotNull (Find (level, "Comingsoon(Clone)"));
		Tap (level, "Comingsoon(Clone)");
		Touch (320);
		Touch (320);
		Assert.Equal (7, StaticInfo.SelectedLevelIndex);
		Assert.Equal ("SC1", StaticInfo.SelectSC);
		Assert.True (Host.Until (() => Application.loadedLevelName == "SC1", 40));
		Assert.NotNull (StaticInfo.CurrentLevel);
		NoScriptErrors ();
	}
}
