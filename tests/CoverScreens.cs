// Test helper: the Cover scene as the editor holds it — LeavePrefabs with the cover, map-select and level-select
// screen prefabs (the fields and children their scripts read), blank prefabs for the other screens, the loading prefab.
using System.Linq;
using UnityEngine;

public static class CoverScreens
{
	/// <summary>
	/// Creates a named child under the given object, through Boot.Child.
	/// </summary>
	static GameObject Child (GameObject p, string n) { return Boot.Child (p, n); }
	static GameObject Prefab (string name, bool renderer = false)
	{
		GameObject go = Host.Prefab (null, name);
		if (renderer) go.AddComponent<Renderer> ();
		return go;
	}
	static UIButton Button (GameObject go, MonoBehaviour target, string method) { return GameTest.Wire (go, target, method); }
	// The exit dialog: its text and the Yes / No buttons the screens wire.
	internal static GameObject Exit (string name)
	{
		GameObject e = Prefab (name);
		Child (e, "ExitFont").AddComponent<SpriteText> ();
		Child (e, "ExitYes").AddComponent<UIButton> ();
		Child (e, "ExitNo").AddComponent<UIButton> ();
		return e;
	}

	public static LeavePrefabs Build ()
	{
		Boot.BuildLoading (Host.Prefab ("UI/Prefabs/LoadingPrefabs"));
		LeavePrefabs lp = Boot.BuildCover ();
		CoverEvent ce = lp.coverPrefabs.GetComponent<CoverEvent> ();
		ce.exitGame = Exit ("ExitGame");
		Button (Child (ce.coverSetup, "Return"), null, "");
		// Each switch gets a child named Sure with a Renderer. It is that switch's first child,
		// and the settings test reads its alpha.
		foreach (string s in new[] { "Music", "Sound", "Effect" }) Child (Button (Child (ce.coverSetup, s), null, "").gameObject, "Sure").AddComponent<Renderer> ();
		lp.selectMapPrefabs = MapScreen ();
		lp.selectLevelPrefabs = LevelScreen ();
		lp.rankingPrefabs = Prefab ("RankingPrefabs");
		lp.carGaragePrefabs = Prefab ("CarGaragePrefabs");
		lp.selectPlayerPrefabs = Prefab ("SelectPlayerPrefabs");
		return lp;
	}

	static GameObject MapScreen ()
	{
		GameObject root = Prefab ("SelectMapPrefabs");
		SelectMapInit init = root.AddComponent<SelectMapInit> ();
		MapEvent ev = root.AddComponent<MapEvent> ();
		init.parent = root;
		init.mapEvent = ev;
		ev.init = init;
		ev.exitGame = Exit ("MapExit");
		init.sl = Child (root, "List").AddComponent<UIScrollList> ();
		init.themeCount = 8;
		// Enumerable.Repeat puts the same Theme prefab into all eight slots.
		init.theme = Enumerable.Repeat (Prefab ("Theme", true), 8).ToArray ();
		init.lockObj = Prefab ("Lock", true);
		init.clickEffect = Prefab ("ClickEffect", true);
		init.starTextObj = Prefab ("StarText");
		Child (init.starTextObj, "Text").AddComponent<SpriteText> ();
		init.clip = new AnimationClip { length = 0.5f };
		init.rankingBtn = Button (Child (root, "Ranking"), ev, "EZRanking").gameObject;
		return root;
	}

	// Cards 18 units apart from x = -26; an orthographic camera 10 pixels per unit: card i is at screen x 140 + 180 i.
	static GameObject LevelScreen ()
	{
		GameObject root = Prefab ("SelectLevelPrefabs");
		SelectLevelInit init = root.AddComponent<SelectLevelInit> ();
		LevelEvent ev = root.AddComponent<LevelEvent> ();
		init.parent = root;
		init.levelEvent = ev;
		ev.init = init;
		ev.exitGame = Exit ("LevelExit");
		ev.btnGo = Button (Child (root, "Go"), ev, "EZInGameGo").gameObject;
		ev.btnGo.AddComponent<Animation> ().AddClip (new AnimationClip { length = 0.3f }, "LevelBtnGo");
		GameObject cam = Child (root, "Camera");
		cam.transform.position = new Vector3 (0, 0, -10);
		Camera c = cam.AddComponent<Camera> ();
		c.orthographic = true;
		// At 10 pixels per unit, an orthographic size of 24 spans 48 units, or 480 pixels, which
		// puts the tests' y 240 on the centre line.
		c.orthographicSize = 24;
		GameObject strip = Child (root, "Glide");
		strip.transform.position = new Vector3 (-26, 0, 0);
		LevelGlide g = init.glide = strip.AddComponent<LevelGlide> ();
		g.rayCamera = c;
		g.levelEvent = ev;
		g.init = init;
		init.frame = Prefab ("Frame", true);
		init.frame.AddComponent<UIButton> ();
		// Colliders 16 units wide on cards 18 units apart leave a 2-unit gap between hit areas, 20
		// pixels on screen.
		init.frame.AddComponent<BoxCollider> ().size = new Vector3 (16, 20, 1);
		init.lockObj = Prefab ("Lock", true);
		init.star = Prefab ("Star", true);
		// GuideTip and Comingsoon get buttons so that the tests can tap them to dismiss them.
		Button (init.guideTip = Prefab ("GuideTip"), null, "");
		Button (init.comingsoon = Prefab ("Comingsoon"), null, "");
		return root;
	}
}
