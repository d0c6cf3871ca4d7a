// The start: does the engine's part of starting the game — builds the boot (Loading) scene as Unity would load it,
// runs frames, and builds the Cover scene when it is loaded — then runs until the title buttons have come in.
using System;
using System.IO;
using UnityEngine;

public static class Boot
{
	public static GameObject Child (GameObject parent, string name)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		return go;
	}

	// The Loading scene (or the UI/Prefabs/LoadingPrefabs prefab): LoadingInit with its wheel, tip text and three dots.
	public static LoadingInit BuildLoading (GameObject root)
	{
		LoadingInit init = root.AddComponent<LoadingInit> ();
		init.loadWheel = Child (root, "Wheel");
		init.font = Child (root, "Tip").AddComponent<SpriteText> ();
		init.loading = Child (root, "Loading");
		for (int i = 1; i <= 3; i++) Child (init.loading, "dian" + i);
		return init;
	}

	// The menus' audio prefab: the music source and three effect sources, with the clips the screens name.
	public static void RegisterAudio ()
	{
		GameObject ac = Host.Prefab ("UI/AudioControlUI");
		AudioControlUI ui = ac.AddComponent<AudioControlUI> ();
		string[] sources = { "Music", "Eff1", "Eff2", "Eff3" };
		ui.source = new AudioSource[sources.Length];
		for (int i = 0; i < sources.Length; i++) ui.source [i] = Child (ac, sources [i]).AddComponent<AudioSource> ();
		string[] clips = { "BMG1", "Eff1", "Eff2", "Eff3", "BMG2" };
		ui.clips = new AudioClip[clips.Length];
		for (int i = 0; i < clips.Length; i++) ui.clips [i] = new AudioClip { name = clips [i] };
	}

	// The Cover scene: LeavePrefabs with the cover screen prefab (CoverEvent and the objects its code reads).
	public static LeavePrefabs BuildCover ()
	{
		RegisterAudio ();
		GameObject cover = Host.Prefab (null, "CoverPrefabs");
		CoverEvent ce = cover.AddComponent<CoverEvent> ();
		ce.parent = cover;
		ce.audioClips = new AudioClip[] { new AudioClip { name = "Logo1" }, new AudioClip { name = "Logo2" } };
		ce.coverLogo1 = Child (cover, "CoverLogo1");
		ce.coverLogo2 = Child (cover, "CoverLogo2");
		ce.coverCar = Child (cover, "CoverCar");
		ce.coverBtn = Child (cover, "CoverBtn");
		ce.playButton = Child (ce.coverBtn, "Play");
		foreach (GameObject g in new[] { ce.coverLogo1, ce.coverLogo2, ce.coverCar, ce.coverBtn }) g.AddComponent<Animation> ();
		ce.guideTip = Host.Prefab (null, "GuideTip");
		Child (ce.guideTip, "Text").AddComponent<SpriteText> ();
		ce.coverSetup = Host.Prefab (null, "CoverSetup");
		ce.exitGame = Host.Prefab (null, "ExitGame");

		GameObject lpObj = new GameObject ("LeavePrefabs");
		lpObj.SetActive (false);
		LeavePrefabs lp = lpObj.AddComponent<LeavePrefabs> ();
		lp.coverPrefabs = cover;
		lp.fixer = lpObj.AddComponent<UIScreenFixer> ();
		lp.fixer.UIItems = new GameObject[0];
		lpObj.SetActive (true);
		return lp;
	}

	public static void Main ()
	{
		string profile = Path.Combine (Application.persistentDataPath, "Profile.save");
		bool isNew = !File.Exists (profile) || new FileInfo (profile).Length == 0;
		Host.Scenes ["Cover"] = () => {
			Console.WriteLine ("Scene loaded: Cover");
			BuildCover ();
		};
		Console.WriteLine ("Scene loaded: Loading (channel build: " + StaticInfo.isChannel + ")");
		BuildLoading (new GameObject ("LoadingPrefabs"));
		GameObject buttons = null;
		Host.Until (() => (buttons = GameObject.Find ("CoverBtn")) != null && buttons.animation.IsPlaying ("CoverBtnIn"), 500);
		Console.WriteLine ("Levels in the config: " + StaticInfo.LevelList.Count);
		Console.WriteLine ("Profile: " + profile + (isNew ? " (new player)" : " (read back)"));
		Console.WriteLine ("Title buttons in: " + (buttons != null && buttons.animation.IsPlaying ("CoverBtnIn")));
		foreach (Exception e in Host.Errors) Console.WriteLine ("Script error: " + e.Message);
	}
}
