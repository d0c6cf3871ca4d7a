// Engine stand-in (not Unity): Resources (text files beside the program, prefabs the host registered, else a blank
// placeholder), PlayerPrefs kept in a file, WWW and AssetBundle over local files, and the hierarchy cloner.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object> ();
		public static Object Load (string path) { return Load (path, typeof(Object)); }
		/// <summary>
		/// Unity returns null when no asset is at the path; this stub returns null only for a
		/// TextAsset request, and otherwise keeps handing out one placeholder per path and type
		/// until that placeholder is destroyed.
		/// </summary>
		public static Object Load (string path, Type type)
		{
			Object o;
			if (Host.prefabs.TryGetValue (path, out o)) return o;
			foreach (string ext in new[] { ".xml", ".txt", ".bytes" }) {
				string file = Path.Combine (Host.ResourcesRoot, path + ext);
				if (File.Exists (file)) return new TextAsset { name = Path.GetFileName (path), bytes = File.ReadAllBytes (file) };
			}
			if (type == typeof(TextAsset)) return null;
			if (!placeholders.TryGetValue (path + type.Name, out o) || o.destroyed) {
				string name = path.Substring (path.LastIndexOf ('/') + 1);
				if (type == typeof(Object) || type == typeof(GameObject)) {
					GameObject go = new GameObject (name);
					Host.Scene.MakeAsset (go);
					o = go;
				} else {
					o = (Object)Activator.CreateInstance (type);
					o.name = name;
				}
				placeholders [path + type.Name] = o;
			}
			return o;
		}
		/// <summary>
		/// Finishes at once without unloading anything, whereas Unity's call runs asynchronously
		/// over frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets () { return new AsyncOperation { isDone = true, progress = 1 }; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (System.IO.File.Exists (File))
						foreach (string line in System.IO.File.ReadAllLines (File)) {
							int tab = line.IndexOf ('\t');
							if (tab > 0) values [line.Substring (0, tab)] = line.Substring (tab + 1);
						}
				}
				return values;
			}
		}
		/// <summary>
		/// Rewrites the whole file on every set, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Set (string key, string v)
		{
			Values [key] = v;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> kv in values) lines.Add (kv.Key + "\t" + kv.Value);
			System.IO.File.WriteAllLines (File, lines);
		}
		public static void SetInt (string key, int v) { Set (key, v.ToString ()); }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int def) { string v; return Values.TryGetValue (key, out v) ? int.Parse (v) : def; }
		public static void DeleteAll () { values = new Dictionary<string, string> (); System.IO.File.Delete (File); }
	}

	public class AssetBundle : Object
	{
		/// <summary>
		/// Only records the call and releases nothing, unlike Unity.
		/// </summary>
		public void Unload (bool unloadAllLoadedObjects) { Host.Calls.Add ("AssetBundle.Unload " + unloadAllLoadedObjects); }
	}

	// Reads local files (file://) at once; no network.
	public class WWW
	{
		public readonly string url;
		public byte[] bytes;
		public bool isDone = true;
		AssetBundle bundle;
		public WWW (string url)
		{
			this.url = url;
			string file = url.StartsWith ("file://") ? url.Substring (7) : url;
			if (File.Exists (file)) bytes = File.ReadAllBytes (file);
			Host.Calls.Add ("WWW " + url);
		}
		public AssetBundle assetBundle {
			get {
				if (bundle == null && bytes != null) bundle = new AssetBundle { name = Path.GetFileNameWithoutExtension (url) };
				return bundle;
			}
		}
	}

	internal static class Cloner
	{
		public static Object Clone (Object original)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null) {
				Object copy = original.CopyShallow ();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object> ();
			GameObject clone = CopyTree (src, null, map);
			clone.name = src.name + "(Clone)";
			Transform t = clone.transform;
			t.localScale = src.transform.localScale;
			t.position = src.transform.position;
			t.rotation = src.transform.rotation;
			foreach (object c in map.Values) if (c is Component) Remap ((Component)c, map);
			Host.Scene.Awaken (clone);
			return original is Component ? (Object)map [original] : clone;
		}

		static GameObject CopyTree (GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject (true);
			go.name = src.name;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelfFlag;
			map [src] = go;
			foreach (Component c in src.components) {
				if (c.destroyed) continue;
				Component copy = (Component)c.CopyShallow ();
				if (copy is Transform) {
					Transform tr = (Transform)copy;
					tr.children = new List<Transform> ();
					tr.par = null;
					go.SetTransform (tr);
				} else {
					copy.go = go;
					go.components.Add (copy);
				}
				map [c] = copy;
			}
			Host.Scene.Add (go);
			if (parent != null) go.transform.SetParentRaw (parent);
			foreach (Transform ch in src.transform.children) if (!ch.destroyed) CopyTree (ch.gameObject, go.transform, map);
			return go;
		}

		// Points references that lead inside the original hierarchy at their copies; copies arrays and lists.
		static void Remap (Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType (); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.FieldType.IsValueType || f.FieldType == typeof(string) || f.Name == "state") continue;
					object v = f.GetValue (c);
					if (v == null) continue;
					object n = MapValue (v, map);
					if (n != v) f.SetValue (c, n);
				}
		}
		static object MapValue (object v, Dictionary<object, object> map)
		{
			object m;
			if (v is Object) return map.TryGetValue (v, out m) ? m : v;
			if (v is Array) {
				Array a = (Array)((Array)v).Clone ();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) a.SetValue (MapValue (a.GetValue (i), map), i);
				return a;
			}
			if (v is IList && v.GetType ().IsGenericType) {
				IList l = (IList)Activator.CreateInstance (v.GetType ());
				foreach (object o in (IList)v) l.Add (o == null ? null : MapValue (o, map));
				return l;
			}
			return v;
		}
	}
}
