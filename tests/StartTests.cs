/*
 * Runs the boot path from the loading scene to Cover, the logo intro, the loading prefab's scene
 * choice, profile saving and recovery, and the XML config and level parsers. The boot tests start
 * from a saved profile and registered scene builders, run frames until a scene loads, and then
 * check the static tables that boot fills. The parser tests feed XML through Host.Register and
 * read the results through FileOperation and StaticInfo.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using Xunit;

// The boot, the logo intro, the loading screen, the profile, and the config and level parser.
public class StartTests : GameTest
{
	static string ProfileFile { get { return Path.Combine (Application.persistentDataPath, "Profile.save"); } }

	[Fact]
	public void BootFromLoadingSceneFillsTablesAndLoadsCover ()
	{
		// Unlocks LevelLock[1,0] and gives StarCount[0,2] three stars, so the copied tables below
		// can be checked against known values.
		SavedProfile (p => { p.LevelLock [1, 0] = false; p.StarCount [0, 2] = 3; });
		Host.Scenes ["Cover"] = () => Boot.BuildCover ();
		StaticInfo.SelectedLevelIndex = 98;
		LoadingInit init = Boot.BuildLoading (new GameObject ("LoadingPrefabs"));
		Host.Frames (3);

		Assert.Equal ("Cover", Application.loadedLevelName);
		Assert.False (StaticInfo.isChannel);
		Assert.Equal (4, UISkip.curScene);
		Assert.Equal (51, StaticInfo.LevelList.Count);
		// The select screen uses the profile's own lock array rather than a copy.
		Assert.Same (StaticInfo.Profile.LevelLock, SelectLevelInit.levelLock);
		Assert.Equal (3, SelectLevelInit.levelStar [0, 2]);
		// With LevelLock[1,0] cleared, map 1 is expected unlocked while map 2 stays locked.
		Assert.False (SelectMapInit.isLock [1]);
		Assert.True (SelectMapInit.isLock [2]);
		Assert.NotNull (GameObject.Find ("CoverPrefabs"));
		Assert.NotNull (GameObject.Find ("AudioControlUI"));
		Assert.Equal ("变身火箭可以立刻摆脱困境", init.font.Text);
		NoScriptErrors ();
	}

	[Fact]
	public void LogoIntroFillsTheBarAfterTheLogoThenLoadsCover ()
	{
		GameObject root = new GameObject ("Logo");
		LogoInit logo = root.AddComponent<LogoInit> ();
		logo.logo1PB = Child (root, "Bar").AddComponent<UIProgressBar> ();
		logo.logo2 = Child (root, "Logo2");
		logo.logo2.AddComponent<Renderer> ();
		logo.logo2.AddComponent<Animation> ();
		logo.logoFennonix = Child (root, "Fennonix");
		// The 0.5 second LogoFennonix clip is playing, and for the first ten frames the bar stays
		// at 0 and the second logo stays transparent.
		logo.logoFennonix.AddComponent<Animation> ().AddClip (new AnimationClip { length = 0.5f }, "LogoFennonix");
		logo.logoFennonix.animation.Play ("LogoFennonix");

		Host.Frames (10);
		Assert.Equal (0f, logo.logo1PB.Value);
		Assert.Equal (0f, logo.logo2.renderer.material.color.a);
		Assert.NotNull (StaticInfo.Profile);
		Assert.True (Host.Until (() => logo.logo1PB.Value >= 1, 60));
		Assert.True (Host.Until (() => Application.loadedLevelName == "Cover", 20));
		Assert.Equal (4, UISkip.curScene);
		NoScriptErrors ();
	}

	[Theory]
	[InlineData (0, "SC2")]
	[InlineData (1, "EndCount")]
	[InlineData (2, "SelectLevel")]
	[InlineData (3, "Cover")]
	public void LoadingPrefabLoadsTheSceneOfItsLoadType (int loadType, string scene)
	{
		StaticInfo.isChannel = false;
		StaticInfo.SelectSC = "SC2";
		StaticInfo.SelectedLevelIndex = 97;
		LoadingInit.loadType = loadType;
		UISkip.curScene = 9;
		Boot.BuildLoading (Host.Prefab ("UI/Prefabs/LoadingPrefabs"));
		LeavePrefabs lp = new GameObject ("LeavePrefabs").AddComponent<LeavePrefabs> ();

		Assert.True (Host.Until (() => Application.loadedLevelName == scene, 5));
		Assert.Equal ("LoadingPrefabs", lp.curPrefabs.name);
		Assert.Equal (0, LoadingInit.loadType);
		Assert.Equal (1, StaticInfo.CurrentLevel.StartType);
		Assert.Equal (6, StaticInfo.CurrentLevel.Roads.Count);
		NoScriptErrors ();
	}

	[Fact]
	public void ProfileIsSavedAndReadBack ()
	{
		SavedProfile (p => { p.Coins = 1234; p.LevelLock [0, 5] = false; p.CompleteList [3] = new MissionCompleteProfile (); });
		FileOperation.LoadProfile ();
		Assert.Equal (1234, StaticInfo.Profile.Coins);
		Assert.False (StaticInfo.Profile.LevelLock [0, 5]);
		Assert.True (StaticInfo.Profile.CompleteList.ContainsKey (3));
		// isBuyGame was never set, so it reads back false.
		Assert.False (StaticInfo.Profile.isBuyGame);
	}

	[Fact]
	public void CorruptOrForeignProfileGivesANewOne ()
	{
		// Plain text in the save file gives a fresh profile with 0 coins and LevelLock[0,1] still
		// locked.
		File.WriteAllText (ProfileFile, "not a profile");
		FileOperation.LoadProfile ();
		Assert.Equal (0, StaticInfo.Profile.Coins);
		Assert.True (StaticInfo.Profile.LevelLock [0, 1]);

		foreach (object foreign in new object[] { new Version (1, 2), new System.Collections.Generic.List<int> { 5 } }) {
			using (FileStream f = File.Create (ProfileFile)) new BinaryFormatter ().Serialize (f, foreign);
			// The profile is cleared first, so a non-null result proves that LoadProfile made one
			// from a file holding another serialized type.
			StaticInfo.Profile = null;
			FileOperation.LoadProfile ();
			Assert.NotNull (StaticInfo.Profile);
			Assert.False (StaticInfo.Profile.LevelLock [0, 0]);
		}
	}

	[Fact]
	public void DeleteProfileButtonWipesTheSave ()
	{
		SavedProfile (p => p.Coins = 999);
		new GameObject ("Debug").AddComponent<DeleteProfile> ();
		Host.Click ("DeleteProfile");
		Host.Frame ();
		// Clearing the profile before reloading shows that the save file itself was wiped, not
		// just the in-memory copy.
		StaticInfo.Profile = null;
		FileOperation.LoadProfile ();
		Assert.Equal (0, StaticInfo.Profile.Coins);
	}

	static void Config (string xml)
	{
		// Wraps the fragment in a Project root and registers it as the XML/Config resource.
		Host.Register ("XML/Config", new TextAsset { bytes = Encoding.UTF8.GetBytes ("<Project>" + xml + "</Project>") });
	}

	[Fact]
	public void ConfigParserRules ()
	{
		// Two indexes may share one FileName, and the Value attribute of Mission1 becomes
		// Mission1Value.
		Config ("<S><Index>1</Index><FileName>A</FileName><Mission1 Value=\"7\">2</Mission1></S><S><Index>2</Index><FileName>A</FileName></S>");
		FileOperation.LoadConfig ();
		Assert.Equal ("A", StaticInfo.LevelList [1]);
		Assert.Equal ("A", StaticInfo.LevelList [2]);
		Assert.Equal (7, StaticInfo.MissionList [0].Mission1Value);
		// Loading a second time rebuilds the list instead of appending to it, so the count stays
		// at 2.
		FileOperation.LoadConfig ();
		Assert.Equal (2, StaticInfo.LevelList.Count);
	}

	[Fact]
	public void LevelParserRules ()
	{
		// German culture uses a comma as the decimal separator, so reading Offset 1.5 correctly
		// shows that the parser does not depend on the current culture.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo ("de-DE");
		Config ("<S><Index>1</Index><FileName>T</FileName></S>");
		Host.Register ("XML/T", new TextAsset { bytes = Encoding.UTF8.GetBytes (
			"<Level><StartType>1</StartType><StartType>2</StartType><Unknown/><Roads IsRandom=\"FALSE\"><R><Name>Roads/Road1</Name><Items><P2 Offset=\"1.5\">Items/Coin</P2></Items></R></Roads></Level>") });
		LevelModel level = FileOperation.LoadLevelFile (1);
		// The later StartType wins, the Unknown element is skipped, and IsRandom "FALSE" is read
		// regardless of case.
		Assert.Equal (2, level.StartType);
		Assert.False (level.IsRandom);
		Assert.Equal ("Items/Coin", level.Roads [0].P2);
		Assert.Equal (1.5f, level.Roads [0].Offset2);

		Host.Register ("XML/T", new TextAsset { bytes = Encoding.UTF8.GetBytes ("<Level><Roads IsRandom=\"yes\"/></Level>") });
		// A non-boolean IsRandom such as "yes" throws FormatException rather than defaulting.
		Assert.Throws<FormatException> (() => FileOperation.LoadLevelFile (1));
	}
}
