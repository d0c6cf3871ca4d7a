// Test helper: each test starts as a fresh start of the program — an empty scene, no saved profile, and the
// game's and plug-ins' static state back at its initial values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest ()
	{
		Host.Reset ();
		UnityEngine.Random.InitState (1);
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		File.Delete (Path.Combine (Application.persistentDataPath, "Profile.save"));
		PlayerPrefs.DeleteAll ();
		ResetStatics ();
	}

	// The static fields' values at the program's start, restored before each test (arrays copied).
	static readonly List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>> ();
	static GameTest ()
	{
		foreach (Assembly a in new[] { typeof(StaticInfo).Assembly, typeof(SpriteText).Assembly })
			foreach (Type t in a.GetTypes ()) {
				if (t.IsGenericTypeDefinition || t.Name.Contains ("<")) continue;
				RuntimeHelpers.RunClassConstructor (t.TypeHandle);
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) initial.Add (new KeyValuePair<FieldInfo, object> (f, Copy (f.GetValue (null))));
			}
	}
	static object Copy (object v) { return v is Array ? ((Array)v).Clone () : v; }
	static void ResetStatics ()
	{
		foreach (KeyValuePair<FieldInfo, object> kv in initial) kv.Key.SetValue (null, Copy (kv.Value));
	}

	protected static GameObject Child (GameObject parent, string name) { return Boot.Child (parent, name); }

	// An EZ GUI button on the object, wired to its handler as the prefab holds it.
	public static UIButton Wire (GameObject go, MonoBehaviour script, string method)
	{
		UIButton b = go.AddComponent<UIButton> ();
		b.scriptWithMethodToInvoke = script;
		b.methodToInvoke = method;
		return b;
	}

	// A saved profile changed by the test, as a returning player's.
	protected static void SavedProfile (Action<PlayerProfile> change)
	{
		StaticInfo.Profile = new PlayerProfile ();
		change (StaticInfo.Profile);
		FileOperation.SaveProfile ();
		StaticInfo.Profile = null;
	}

	// The game's own unlock: at the end of the guided draw the Reward screen offers the game and the player taps yes
	// (RewardEvent.EZJFDYes); the screen's objects as its prefab holds them, gone afterwards.
	protected static void Buy ()
	{
		GameObject r = new GameObject ("RewardPrefabs");
		RewardInit ri = r.AddComponent<RewardInit> ();
		RewardEvent re = r.AddComponent<RewardEvent> ();
		StoryLogic sl = re.storyLogic = r.AddComponent<StoryLogic> ();
		re.init = ri;
		ri.parent = sl.UIParent = r;
		ri.LHJCamera = Child (r, "LHJCamera");
		ri.rewardTipText = ri.rewardFont = ri.moneyText = Child (r, "Text").AddComponent<SpriteText> ();
		ri.gemNumsText = new SpriteText[0];
		ri.guideTip = Host.Prefab (null, "RewardGuideTip");
		foreach (string n in new[] { "Font1", "Font2" }) Child (ri.guideTip, n).AddComponent<SpriteText> ();
		ri.treasureOpen = Host.Prefab (null, "TreasureOpen");
		ri.treasureOpen.AddComponent<UIButton> ();
		ri.treasureOpen.AddComponent<Animation> ();
		sl.story3 = Host.Prefab (null, "Story3");
		for (int i = 0; i < 9; i++) Child (sl.story3, i.ToString ());
		sl.story3.transform.GetChild (8).gameObject.AddComponent<UIButton> ();
		GameObject tip = Child (Host.Prefab ("UI/SelectPlayer/Select_BuyTip"), "Select_BuyTip");
		foreach (string n in new[] { "Select_BuyLanguageGuide", "Select_BuyLanguage" }) Child (tip, n).AddComponent<SpriteText> ();
		foreach (string n in new[] { "Select_Yes", "Select_No" }) Child (tip, n).AddComponent<UIButton> ();
		Host.Frame ();
		ri.CreateOpenTreasure (re);
		re.CreateJFDTip ();
		GameObject.Find ("Select_BuyTip(Clone)/Select_BuyTip/Select_Yes").GetComponent<UIButton> ().Tap ();
		Host.Frame ();
		UnityEngine.Object.Destroy (r);
		Host.Frame ();
		Assert.True (StaticInfo.Profile.isBuyGame);
	}

	protected static void NoScriptErrors ()
	{
		Assert.True (Host.Errors.Count == 0, string.Join ("\n", Host.Errors));
	}
}
