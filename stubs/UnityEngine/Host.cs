// Engine stand-in (not Unity): the host's part that only the engine does — the frame loop, scene loads, prefabs,
// input and platform — plus the runtime behind script messages, coroutines, Invoke and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static SceneRuntime Scene = new SceneRuntime ();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();
		// Builds a scene's objects when it is loaded, as the scene file would.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		// Raised at the start of each frame, after input is read; kept across Reset (plug-ins' input readers hang here).
		public static event Action FrameStarted;
		public static float FrameTime = 0.02f;
		public static readonly List<string> Logs = new List<string> ();
		public static readonly List<Exception> Errors = new List<Exception> ();
		public static readonly List<string> Calls = new List<string> ();
		public static string ResourcesRoot = System.IO.Path.Combine (AppContext.BaseDirectory, "Resources");

		public static void Frame ()
		{
			Time.frameCount++;
			Input.NextFrame ();
			if (FrameStarted != null) FrameStarted ();
			Scene.RunFrame (FrameTime);
		}
		public static void Frames (int n) { for (int i = 0; i < n; i++) Frame (); }
		public static void Seconds (float s) { for (float t = 0; t < s; t += FrameTime) Frame (); }
		// Runs frames until the condition holds, at most the given number; returns whether it held.
		public static bool Until (Func<bool> done, int maxFrames = 2000)
		{
			for (int i = 0; i < maxFrames; i++) { if (done ()) return true; Frame (); }
			return done ();
		}

		// Empties the scene and the engine's state, as a fresh start of the program.
		public static void Reset ()
		{
			Scene = new SceneRuntime ();
			prefabs.Clear ();
			Scenes.Clear ();
			Logs.Clear ();
			Errors.Clear ();
			Calls.Clear ();
			Time.Reset ();
			Physics.gravity = new Vector3 (0, -9.81f, 0);
			Input.Reset ();
			GUI.clicks.Clear ();
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.loadedLevelName = "";
			Screen.width = 800;
			Screen.height = 480;
		}

		// A prefab: an object outside the scene, registered under its Resources path when one is given.
		public static GameObject Prefab (string path, string name = null)
		{
			GameObject go = new GameObject (name ?? (path == null ? "Prefab" : path.Substring (path.LastIndexOf ('/') + 1)));
			Scene.MakeAsset (go);
			if (path != null) prefabs [path] = go;
			return go;
		}
		public static void Register (string path, Object asset) { prefabs [path] = asset; }

		public static void SetMouse (bool down, Vector2 pos) { Input.nextMouse = down; Input.mousePos = pos; }
		public static void PressKey (KeyCode key) { Input.nextKeys.Add (key); }
		public static void ReleaseButton (string name) { Input.nextButtonsUp.Add (name); }
		public static void SetAcceleration (Vector3 a) { Input.accel = a; }
		public static void Click (string guiLabel) { GUI.clicks.Add (guiLabel); }

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		internal static MethodInfo FindMethod (Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue (key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters ().Length <= 1 && (m == null || mi.GetParameters ().Length == 0)) m = mi;
			methods [key] = m;
			return m;
		}
		internal static Type FindType (string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type t = a.GetType (name) ?? a.GetType ("UnityEngine." + name);
				if (t != null) return t;
			}
			throw new ArgumentException ("No component type " + name);
		}
		internal static void Error (Exception e)
		{
			Errors.Add (e);
			Logs.Add ("Exception: " + e);
		}
	}

	internal class SceneRuntime
	{
		readonly List<GameObject> objects = new List<GameObject> ();
		readonly List<Coroutine> coroutines = new List<Coroutine> ();
		readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>> ();
		readonly List<InvokeEntry> invokes = new List<InvokeEntry> ();
		internal string pendingLoad;
		internal AsyncOperation pendingOp;
		internal int loadFrame;
		float fixedAccum;

		class InvokeEntry { public MonoBehaviour mb; public string method; public float at; }

		public void Add (GameObject go) { objects.Add (go); }
		public GameObject[] Objects () { return objects.ToArray (); }
		public void MakeAsset (GameObject go)
		{
			go.asset = true;
			objects.Remove (go);
			foreach (Transform c in go.transform.children) MakeAsset (c.gameObject);
		}

		// Brings each script of the subtree to its state: awake once active, enabled while active and enabled.
		void Reconcile (GameObject go)
		{
			foreach (Component c in go.components.ToArray ()) Reconcile (c as MonoBehaviour);
			foreach (Transform ch in go.transform.children.ToArray ()) Reconcile (ch.gameObject);
		}
		void Reconcile (MonoBehaviour mb)
		{
			if (mb == null || mb.destroyed || mb.go.asset) return;
			bool active = mb.go.activeInHierarchy;
			if (active && !mb.state.awoken) {
				mb.state.awoken = true;
				Send (mb, "Awake");
			}
			bool live = active && mb.enabled && !mb.destroyed;
			if (live && !mb.state.enabledCalled) {
				mb.state.enabledCalled = true;
				Send (mb, "OnEnable");
			} else if (!live && mb.state.enabledCalled) {
				mb.state.enabledCalled = false;
				Send (mb, "OnDisable");
				if (!active) StopCoroutines (mb);
			}
		}
		public void ComponentAdded (Component c) { if (!c.go.asset) Reconcile (c as MonoBehaviour); }
		public void ActiveChanged (GameObject go, bool before) { if (!go.asset) Reconcile (go); }
		public void EnabledChanged (Behaviour b) { if (!b.go.asset) Reconcile (b as MonoBehaviour); }
		internal void Awaken (GameObject go) { Reconcile (go); }

		internal static object Send (MonoBehaviour mb, string method, object arg = null)
		{
			try {
				return mb.Call (method, arg);
			} catch (Exception e) {
				Host.Error (e);
				return null;
			}
		}

		List<MonoBehaviour> Live ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour && ((MonoBehaviour)c).state.enabledCalled && !c.destroyed) list.Add ((MonoBehaviour)c);
			return list;
		}
		void Broadcast (string method)
		{
			foreach (MonoBehaviour mb in Live ())
				if (mb.state.enabledCalled && mb.state.started && !mb.destroyed && mb.Has (method)) Send (mb, method);
		}
		void StartPending ()
		{
			foreach (MonoBehaviour mb in Live ())
				if (!mb.state.started && mb.state.enabledCalled && !mb.destroyed) {
					mb.state.started = true;
					IEnumerator e = Send (mb, "Start") as IEnumerator;
					if (e != null) StartCoroutine (mb, e);
				}
		}

		public void RunFrame (float frameTime)
		{
			float dt = frameTime * Time.timeScale;
			Time.realtimeSinceStartup += frameTime;
			fixedAccum += dt;
			while (fixedAccum >= Time.fixedDeltaTime - 1e-6f) {
				fixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				StartPending ();
				Broadcast ("FixedUpdate");
				Physics.Step (Time.fixedDeltaTime, objects);
			}
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ()) {
						if (c is Animation) ((Animation)c).Advance (dt);
						else if (c is AudioSource) ((AudioSource)c).Advance (dt);
					}
			StartPending ();
			Broadcast ("Update");
			RunInvokes ();
			RunCoroutines ();
			Broadcast ("LateUpdate");
			// OnGUI is called once per frame here; Unity calls it several times a frame, once per
			// GUI event such as layout and repaint.
			Broadcast ("OnGUI");
			GUI.clicks.Clear ();
			RunDestroys ();
			if (pendingLoad != null && Time.frameCount >= loadFrame) LoadNow ();
		}

		void RunInvokes ()
		{
			foreach (InvokeEntry e in invokes.ToArray ()) {
				if (e.mb.destroyed) { invokes.Remove (e); continue; }
				// A pending Invoke waits while its script is disabled; in Unity an Invoke still
				// fires on a disabled script.
				if (Time.time + 1e-5f < e.at || !e.mb.state.enabledCalled) continue;
				invokes.Remove (e);
				Send (e.mb, e.method);
			}
		}
		public void AddInvoke (MonoBehaviour mb, string method, float t) { invokes.Add (new InvokeEntry { mb = mb, method = method, at = Time.time + t }); }
		public void CancelInvoke (MonoBehaviour mb) { invokes.RemoveAll (e => e.mb == (object)mb); }

		public Coroutine StartCoroutine (MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine co = new Coroutine (mb, routine);
			coroutines.Add (co);
			Step (co);
			return co;
		}
		public void StopCoroutines (MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines.ToArray ())
				if (co.owner == (object)mb) {
					co.done = true;
					coroutines.Remove (co);
				}
		}
		bool Ready (Coroutine co)
		{
			object w = co.waitFor;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is WaitForSeconds) return Time.time + 1e-5f >= co.wakeAt;
			return Time.frameCount > (int)co.wakeAt;
		}
		void RunCoroutines ()
		{
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; coroutines.Remove (co); continue; }
				if (Ready (co)) Step (co);
			}
		}
		void Step (Coroutine co)
		{
			while (co.stack.Count > 0) {
				IEnumerator e = co.stack.Peek ();
				bool more;
				try {
					more = e.MoveNext ();
				} catch (Exception ex) {
					Host.Error (ex);
					more = false;
					co.stack.Clear ();
					break;
				}
				if (!more) { co.stack.Pop (); continue; }
				object y = e.Current;
				if (y is IEnumerator) { co.stack.Push ((IEnumerator)y); continue; }
				co.waitFor = y;
				if (y is WaitForSeconds) co.wakeAt = Time.time + ((WaitForSeconds)y).seconds;
				else co.wakeAt = Time.frameCount;
				return;
			}
			co.done = true;
			coroutines.Remove (co);
		}

		public void Destroy (Object obj, float t) { destroyQueue.Add (new KeyValuePair<Object, float> (obj, Time.time + t)); }
		void RunDestroys ()
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray ())
				if (Time.time + 1e-5f >= d.Value) {
					destroyQueue.Remove (d);
					DestroyNow (d.Key);
				}
		}
		public void DestroyNow (Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform ch in go.transform.children.ToArray ()) DestroyNow (ch.gameObject);
				foreach (Component c in go.components.ToArray ()) DestroyComponent (c);
				go.destroyed = true;
				objects.Remove (go);
				if (go.transform.parent != null) go.transform.SetParentRaw (null);
			} else if (obj is Component) {
				DestroyComponent ((Component)obj);
				((Component)obj).go.components.Remove ((Component)obj);
			} else obj.destroyed = true;
		}
		void DestroyComponent (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.destroyed) {
				if (mb.state.enabledCalled) { mb.state.enabledCalled = false; Send (mb, "OnDisable"); }
				if (mb.state.awoken) Send (mb, "OnDestroy");
				StopCoroutines (mb);
				CancelInvoke (mb);
			}
			c.destroyed = true;
		}

		public void LoadNow ()
		{
			string name = pendingLoad;
			AsyncOperation op = pendingOp;
			pendingLoad = null;
			pendingOp = null;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && !go.keep) DestroyNow (go);
			Application.loadedLevelName = name;
			Host.Logs.Add ("LoadLevel " + name);
			Action build;
			if (Host.Scenes.TryGetValue (name, out build)) build ();
			if (op != null) { op.isDone = true; op.progress = 1; }
		}
	}

	public static class Time
	{
		/// <summary>
		/// realtimeSinceStartup grows by FrameTime per Host.Frame, unaffected by timeScale, rather
		/// than by wall-clock time as in Unity.
		/// </summary>
		public static float time, deltaTime, realtimeSinceStartup, timeScale = 1, fixedDeltaTime = 0.02f;
		public static int frameCount;
		internal static void Reset () { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
		public float progress;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string loadedLevelName = "";
		public static bool runInBackground;
		public static string persistentDataPath = System.IO.Path.Combine (AppContext.BaseDirectory, "PersistentData");
		public static string dataPath = AppContext.BaseDirectory.TrimEnd ('/', '\\');
		static Application () { System.IO.Directory.CreateDirectory (persistentDataPath); }

		// Loads at the end of this frame; an async load takes one frame more.
		public static void LoadLevel (string name) { Host.Scene.pendingLoad = name; Host.Scene.pendingOp = null; Host.Scene.loadFrame = 0; }
		/// <summary>
		/// progress stays 0 until the load runs, then jumps to 1 together with isDone; Unity
		/// reports partial progress in between.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (string name)
		{
			AsyncOperation op = new AsyncOperation ();
			Host.Scene.pendingLoad = name;
			Host.Scene.pendingOp = op;
			Host.Scene.loadFrame = Time.frameCount + 1;
			return op;
		}
		/// <summary>
		/// Only records the call; Unity would close the running player.
		/// </summary>
		public static void Quit () { Host.Calls.Add ("Application.Quit"); }
		/// <summary>
		/// Writes no image file, only a record in Host.Calls, unlike Unity.
		/// </summary>
		public static void CaptureScreenshot (string file) { Host.Calls.Add ("Application.CaptureScreenshot " + file); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 that the host may overwrite, not the real window size that Unity
		/// reports.
		/// </summary>
		public static int width = 800, height = 480, sleepTimeout;
	}

	public static class Debug
	{
		public static void Log (object message) { Host.Logs.Add (message == null ? "Null" : message.ToString ()); }
		/// <summary>
		/// Logged exactly as Debug.Log, with nothing marking it as an error, unlike Unity's
		/// console.
		/// </summary>
		public static void LogError (object message) { Log (message); }
	}

	public static class GUI
	{
		internal static readonly HashSet<string> clicks = new HashSet<string> ();
		// True in the frame when the host clicked the button with this label.
		public static bool Button (Rect r, string text) { return clicks.Contains (text); }
	}
}
