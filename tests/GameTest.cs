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

	protected static void NoScriptErrors ()
	{
		Assert.True (Host.Errors.Count == 0, string.Join ("\n", Host.Errors));
	}
}
