/*
 * Drives the small gameplay and debug components through the test host and checks what each one
 * does after a message, a button, a timer or a mouse gesture. Each test builds bare GameObjects
 * with Part and Child, advances the host by frames or seconds, and asserts on transforms, logs,
 * recorded calls and Time.timeScale. The shared statics StaticInfo.Player, StaticInfo.ScenesMusic
 * and StaticInfo.IsGamePause are set before the components that read them are created or advanced.
 * Every test ends with NoScriptErrors, so an exception in any component fails the test.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using Xunit;

// The debug and small parts, each on its message, button or gesture.
public class SmallPartsTests : GameTest
{
	static T Part<T> (string name) where T : Component { return new GameObject (name).AddComponent<T> (); }

	/// <summary>
	/// Builds a camera tagged MainCamera with an Animation, so the camera-shake clips and the
	/// gesture raycasts can find it.
	/// </summary>
	static GameObject MainCamera ()
	{
		GameObject cam = new GameObject ("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera> ();
		cam.AddComponent<Animation> ();
		return cam;
	}

	[Fact]
	public void DebugPartsLogLoadTheBundleQuitAndPause ()
	{
		// The misspelt folder and extension are kept exactly, because the assertion below compares
		// the WWW URL against this path.
		string bundle = Application.dataPath + "/../_AssetBunldes/SC01_52.assetBunldes";
		Directory.CreateDirectory (Path.GetDirectoryName (bundle));
		File.WriteAllText (bundle, "bundle");
		Part<Test> ("Test");
		Part<ImportAB> ("ImportAB");
		Host.Frame ();
		Assert.Equal (new[] { "Start", "Start Test", "EndStart" }, Host.Logs);
		// The log stays at three entries after 1.9 seconds and gains "end Test" by 2.1 seconds,
		// which pins the delayed log to that window.
		Host.Seconds (1.9f);
		Assert.Equal (3, Host.Logs.Count);
		Host.Seconds (0.2f);
		Assert.Equal ("end Test", Host.Logs [3]);

		Host.Click ("Load GameObject");
		Host.Frames (2);
		Assert.Contains ("WWW file://" + bundle, Host.Calls);
		Assert.Contains ("AssetBundle.Unload False", Host.Calls);

		Part<BtnOutLevel_Script> ("Out").SendMessage ("OnClick");
		Assert.Contains ("Application.Quit", Host.Calls);
		BtnStop_script stop = Part<BtnStop_script> ("Stop");
		// Each OnClick flips the time scale, first to 0 and then back to 1.
		stop.SendMessage ("OnClick");
		Assert.Equal (0f, Time.timeScale);
		stop.SendMessage ("OnClick");
		Assert.Equal (1f, Time.timeScale);
		NoScriptErrors ();
	}

	[Fact]
	public void LevelEffectsShakeRemoveSpawnPauseAndExpire ()
	{
		GameObject cam = MainCamera ();
		AudioControl ac = StaticInfo.ScenesMusic = Part<AudioControl> ("AudioControl");
		// Each sound key is a child AudioSource under AudioControl, with a clip long enough to
		// still be playing when checked.
		foreach (string s in new[] { "Boom", "Shake", "Crash" }) Child (ac.gameObject, s).AddComponent<AudioSource> ().clip = new AudioClip { length = 1 };
		CameraShake shake = Part<CameraShake> ("Building");
		shake.StartMusicKey = "Boom";
		shake.MusicKey = "Shake";
		// The first frame plays StartMusicKey ("Boom") by itself, without any message.
		Host.Frame ();
		Assert.True (ac.IsPlaying ("Boom"));
		shake.SendMessage ("SmallShake");
		Assert.True (cam.animation.IsPlaying ("Camera_ZhenDong_Xiao"));
		Assert.True (ac.IsPlaying ("Shake"));
		// While ACT_Camera_UpDown is playing, BigShake must not start the medium shake clip.
		cam.animation.AddClip (new AnimationClip { length = 1 }, "ACT_Camera_UpDown");
		cam.animation.Play ("ACT_Camera_UpDown");
		shake.SendMessage ("BigShake");
		Assert.False (cam.animation.IsPlaying ("Camera_ZhenDong_Zhong"));

		RemoveCollider rc = Part<RemoveCollider> ("Wall");
		BoxCollider box = rc.gameObject.AddComponent<BoxCollider> ();
		rc.MusicKey = "Crash";
		rc.SendMessage ("Remove");
		Assert.False (box.enabled);
		Assert.True (ac.IsPlaying ("Crash"));

		StaticInfo.Player = new GameObject ("Car");
		StaticInfo.Player.transform.position = new Vector3 (100, 1, 0);
		Thunder thunder = Part<Thunder> ("Thunder");
		thunder.DianQiupre = Host.Prefab (null, "DianQiu");
		// Every message spawns a clone with the same name, so each one is renamed before the next
		// Find looks up the newest clone.
		foreach (string m in new[] { "Thunders", "Thunders_Left", "Thunders_right" }) {
			thunder.SendMessage (m);
			GameObject.Find ("DianQiu(Clone)").name = m;
		}
		// With the player at (100, 1, 0), the three spawns expected at x+20, x+30 with z-5, and
		// x+20 with z+6 all have y forced to 0.
		Assert.Equal (new Vector3 (120, 0, 0), GameObject.Find ("Thunders").transform.position);
		Assert.Equal (new Vector3 (130, 0, -5), GameObject.Find ("Thunders_Left").transform.position);
		Assert.Equal (new Vector3 (120, 0, 6), GameObject.Find ("Thunders_right").transform.position);

		UFODestory ufo = Part<UFODestory> ("UFO");
		ufo.destroyTime = 1;
		ufo.gameObject.AddComponent<UFOAnimationStop> ();
		Animation anim = ufo.gameObject.AddComponent<Animation> ();
		anim.AddClip (new AnimationClip { length = 5 }, "ACT_Item_UFO");
		UFOParticleSystem ups = ufo.gameObject.AddComponent<UFOParticleSystem> ();
		ups.EFF = Child (ufo.gameObject, "EFF");
		ParticleSystem ps = ups.EFF.AddComponent<ParticleSystem> ();
		ps.Play ();
		// Paused for 2 seconds against destroyTime 1, the UFO must survive, which shows that
		// paused time does not count toward its expiry.
		StaticInfo.IsGamePause = true;
		Host.Seconds (2);
		Assert.NotNull (GameObject.Find ("UFO"));
		Assert.Equal (0f, anim ["ACT_Item_UFO"].speed);
		Assert.True (ps.isPaused);
		StaticInfo.IsGamePause = false;
		// One unpaused frame sets the animation speed back to 1 and resumes the particles, and one
		// further second then destroys the UFO.
		Host.Frame ();
		Assert.Equal (1f, anim ["ACT_Item_UFO"].speed);
		Assert.True (ps.isPlaying);
		Host.Seconds (1);
		Assert.Null (GameObject.Find ("UFO"));

		GuideObjDestroy hint = Part<GuideObjDestroy> ("GuideFrame");
		hint.destroyTime = 0.5f;
		// With destroyTime 0.5 at half time scale, the frame is still there after 0.9 seconds and
		// gone by 1.1 seconds, and its removal sets the time scale back to 1.
		Time.timeScale = 0.5f;
		Host.Seconds (0.9f);
		Assert.NotNull (GameObject.Find ("GuideFrame"));
		Host.Seconds (0.2f);
		Assert.Null (GameObject.Find ("GuideFrame"));
		Assert.Equal (1f, Time.timeScale);
		NoScriptErrors ();
	}

	[Fact]
	public void FollowersLightsScreenFixAndGestures ()
	{
		Boot.RegisterAudio ();
		RewardEvent re = Part<RewardEvent> ("RewardEvent");
		RewardLight light = Part<RewardLight> ("Light");
		Child (light.gameObject, "Bulb").AddComponent<Renderer> ();
		Host.Frame ();
		// The bulb starts fully transparent, is fully opaque one second later, and drops back to 0
		// within 0.12 seconds of isGemMove being set.
		Assert.Equal (0f, light.transform.GetChild (0).renderer.material.color.a);
		Host.Seconds (1);
		Assert.Equal (1f, light.transform.GetChild (0).renderer.material.color.a);
		re.isGemMove = true;
		Host.Seconds (0.12f);
		Assert.Equal (0f, light.transform.GetChild (0).renderer.material.color.a);

		GameObject car = new GameObject ("Car");
		car.SetActive (false);
		CarControl cc = car.AddComponent<CarControl> ();
		StaticInfo.Player = car;
		// From a car at (50, 3, 0) the shadow is expected at (49.78, 0.17, -0.5), and the
		// background takes the car's x while keeping its own y and z.
		car.transform.position = new Vector3 (50, 3, 0);
		ShadowFollow shadow = Part<ShadowFollow> ("Shadow");
		shadow.CarShadow = Child (shadow.gameObject, "CarShadow");
		Backgroud bg = Part<Backgroud> ("Background");
		bg.transform.position = new Vector3 (0, 20, 90);
		Host.Frame ();
		Assert.Equal (new Vector3 (49.78f, 0.17f, -0.5f), shadow.transform.position);
		Assert.Equal (new Vector3 (50, 20, 90), bg.transform.position);
		car.transform.position = new Vector3 (60, -1, 0);
		// In the Shark state with eat at 50, the shadow's y follows the car down to -1 and
		// CarShadow is hidden.
		cc.CarState = CarControl.Player_Car.Shark;
		cc.eat = 50;
		Host.Frame ();
		Assert.Equal (-1f, shadow.transform.position.y);
		Assert.False (shadow.CarShadow.activeSelf);

		Screen.width = 1920;
		Screen.height = 1080;
		UIScreenFixer fixer = Part<UIScreenFixer> ("Fixer");
		fixer.UIItems = new[] { new GameObject ("Panel") };
		Host.Frame ();
		// For a 1920 by 1080 screen each listed item gets an x scale of 1.08, and Fixer gives the
		// same scale to an object added afterwards.
		Assert.Equal (new Vector3 (1.08f, 1, 1), fixer.UIItems [0].transform.localScale);
		GameObject later = new GameObject ("Later");
		fixer.Fixer (later);
		Assert.Equal (new Vector3 (1.08f, 1, 1), later.transform.localScale);

		// The toolbox's gestures come from the mouse on boxed objects in front of the main camera.
		Camera cam = MainCamera ().camera;
		TBTap tap = Part<TBTap> ("Pause");
		tap.tapCount = 2;
		tap.message.methodName = "OnClick";
		tap.gameObject.AddComponent<BtnStop_script> ();
		TBLongPress press = Part<TBLongPress> ("Out");
		press.message.methodName = "OnClick";
		press.gameObject.AddComponent<BtnOutLevel_Script> ();
		Vector2[] at = new Component[] { tap, press }.Select ((c, i) => {
			// Places the tap target at x=-3 and the press target at x=3, ten units ahead, and adds
			// colliders so the mouse raycasts hit them.
			c.transform.position = new Vector3 (i * 6 - 3, 0, 10);
			c.gameObject.AddComponent<BoxCollider> ();
			return (Vector2)cam.WorldToScreenPoint (c.transform.position);
		}).ToArray ();
		// A click is press, one frame, an optional hold, release, then one frame.
		void Click (Vector2 p, float hold = 0) { Host.SetMouse (true, p); Host.Frame (); Host.Seconds (hold); Host.SetMouse (false, p); Host.Frame (); }
		Click (at [0]);
		// A single tap followed by a click on empty screen must not count as a double tap.
		Click (new Vector2 (100, 100));
		Assert.Equal (1f, Time.timeScale);
		Click (at [0]);
		Click (at [0]);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (at [0], tap.FingerPos);
		// After one second, a new double tap toggles the time scale back to 1. No quit has been
		// recorded before the long press.
		Host.Seconds (1);
		Click (at [0]);
		Click (at [0]);
		Assert.Equal (1f, Time.timeScale);
		Assert.Empty (Host.Calls);
		// Holding for 2 seconds on the long-press target sends OnClick, which records exactly one
		// quit.
		Click (at [1], 2);
		Assert.Equal ("Application.Quit", Host.Calls.Single ());

		MoveToFinger mover = Part<MoveToFinger> ("Mover");
		mover.transform.position = new Vector3 (5, 5, 10);
		Host.SetMouse (true, new Vector2 (960, 540));
		Host.Frame ();
		Host.SetMouse (false, new Vector2 (960, 540));
		Host.Frame ();
		// A tap at the screen centre moves the object onto the camera axis at (0, 0, 10), keeping
		// its depth of 10.
		Assert.Equal (new Vector3 (0, 0, 10), mover.transform.position);
		NoScriptErrors ();
	}
}
