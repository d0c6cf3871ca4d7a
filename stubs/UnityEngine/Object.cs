// Engine stand-in (not Unity): objects, components, the transform hierarchy and script messages, as plain as the
// scripts allow. Instantiate clones a whole hierarchy with its components and re-points references inside the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }
		/// <summary>
		/// The id here is the runtime identity hash code, which two live objects can share, unlike
		/// Unity, where each live object has its own instance id.
		/// </summary>
		public int GetInstanceID () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }

		static bool IsNull (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object a, Object b) { return IsNull (a) ? IsNull (b) : !IsNull (b) && (object)a == (object)b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : o == null && IsNull (this); }
		public override int GetHashCode () { return GetInstanceID (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static Object Instantiate (Object original) { return Cloner.Clone (original); }
		public static void Destroy (Object obj) { Destroy (obj, 0); }
		public static void Destroy (Object obj, float t) { if ((object)obj != null) Host.Scene.Destroy (obj, t); }
		/// <summary>
		/// This stub marks the whole root hierarchy to survive loads even when called on a child,
		/// unlike Unity, which honours the call only for root objects.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		internal virtual Object CopyShallow () { return (Object)MemberwiseClone (); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfFlag = true, keep, asset;
		Transform tr;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name) : this (name, null) { }
		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			tr = new Transform ();
			tr.go = this;
			components.Add (tr);
			Host.Scene.Add (this);
			if (types != null) foreach (Type t in types) AddComponent (t);
		}
		internal GameObject (bool bare) { }
		internal void SetTransform (Transform t) { tr = t; t.go = this; components.Insert (0, t); }

		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && !asset && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			if (activeSelfFlag == value) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			Host.Scene.ActiveChanged (this, before);
		}
		public void SetActiveRecursively (bool value)
		{
			bool before = activeInHierarchy;
			SetFlagDown (value);
			Host.Scene.ActiveChanged (this, before);
		}
		void SetFlagDown (bool value)
		{
			activeSelfFlag = value;
			foreach (Transform c in tr.children) c.go.SetFlagDown (value);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (string type) { return AddComponent (Host.FindType (type)); }
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.go = this;
			components.Add (c);
			Host.Scene.ComponentAdded (c);
			return c;
		}
		public T GetComponent<T> () where T : class { return GetComponent (typeof(T)) as T; }
		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent (string type)
		{
			foreach (Component c in components) if (!c.destroyed && c.GetType ().Name == type) return c;
			return null;
		}
		public T GetComponentInChildren<T> () where T : class { return GetComponentInChildren (typeof(T)) as T; }
		public Component GetComponentInChildren (Type type)
		{
			if (!activeInHierarchy && !asset) return null;
			Component c = GetComponent (type);
			if (c != null) return c;
			foreach (Transform ch in tr.children) {
				c = ch.go.GetComponentInChildren (type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T> () where T : class { return GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : class
		{
			List<T> list = new List<T> ();
			Collect (list, includeInactive);
			return list.ToArray ();
		}
		void Collect<T> (List<T> list, bool inactive) where T : class
		{
			if (!inactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T && !c.destroyed) list.Add (c as T);
			foreach (Transform ch in tr.children) ch.go.Collect (list, inactive);
		}
		public T[] GetComponents<T> () where T : class
		{
			List<T> list = new List<T> ();
			foreach (Component c in components) if (c is T && !c.destroyed) list.Add (c as T);
			return list.ToArray ();
		}

		public Animation animation { get { return GetComponent<Animation> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		public void SendMessage (string method) { SendMessage (method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, object value) { SendMessage (method, value, SendMessageOptions.RequireReceiver); }
		/// <summary>
		/// The options argument is ignored, so a message that no script receives passes silently,
		/// unlike Unity, where RequireReceiver reports an error.
		/// </summary>
		public void SendMessage (string method, object value, SendMessageOptions options)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed) ((MonoBehaviour)c).Call (method, value);
		}
		public void BroadcastMessage (string method, object value = null)
		{
			SendMessage (method, value);
			foreach (Transform ch in tr.children.ToArray ()) if (ch.go.activeInHierarchy) ch.go.BroadcastMessage (method, value);
		}

		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				string[] parts = name.Trim ('/').Split (new char[] { '/' }, 2);
				foreach (GameObject g in Host.Scene.Objects ())
					if (g.transform.parent == null && g.name == parts [0] && g.activeInHierarchy) {
						Transform t = parts.Length > 1 ? g.transform.Find (parts [1]) : g.transform;
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject g in Host.Scene.Objects ()) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject g in Host.Scene.Objects ()) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject g in Host.Scene.Objects ()) if (g.tag == tag && g.activeInHierarchy) list.Add (g);
			return list.ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T> () where T : class { return go.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : class { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : class { return go.GetComponentsInChildren<T> (); }
		public Animation animation { get { return go.animation; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public void SendMessage (string method) { go.SendMessage (method); }
		public void SendMessage (string method, object value) { go.SendMessage (method, value); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform> ();
		internal Transform par;
		Vector3 lpos, lscale = Vector3.one;
		Quaternion lrot = Quaternion.identity;

		/// <summary>
		/// This setter keeps world position and rotation but not world scale, unlike Unity, which
		/// also adjusts localScale when the parent changes.
		/// </summary>
		public Transform parent {
			get { return par; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentRaw (value);
				position = p;
				rotation = r;
			}
		}
		internal void SetParentRaw (Transform value)
		{
			if (par != null) par.children.Remove (this);
			par = value;
			if (par != null) {
				par.children.Add (this);
				if (par.go.asset && !go.asset) Host.Scene.MakeAsset (go);
			}
		}
		public Transform root { get { return par == null ? this : par.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int i) { return children [i]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
		public Transform FindChild (string path) { return Find (path); }
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c.go.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value.Normalized (); } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler (value); } }
		public Vector3 lossyScale { get { return par == null ? lscale : Vector3.Scale (par.lossyScale, lscale); } }
		public Vector3 position {
			get { return par == null ? lpos : par.TransformPoint (lpos); }
			set { lpos = par == null ? value : par.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return par == null ? lrot : par.rotation * lrot; }
			set { lrot = (par == null ? value : Quaternion.Inverse (par.rotation) * value).Normalized (); }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		public void Translate (Vector3 v) { Translate (v, Space.Self); }
		public void Translate (Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z), Space.Self); }
		public void Rotate (Vector3 e, Space space)
		{
			Quaternion q = Quaternion.Euler (e);
			if (space == Space.Self) localRotation = lrot * q; else rotation = q * rotation;
		}
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z), Space.Self); }
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 p) { if (p != position) rotation = Quaternion.LookRotation (p - position); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				Host.Scene.EnabledChanged (this);
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal readonly MonoBehaviour owner;
		internal object waitFor;
		internal float wakeAt;
		internal bool done;
		internal Coroutine (MonoBehaviour owner, IEnumerator e) { this.owner = owner; stack.Push (e); }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds (float seconds) { this.seconds = seconds; } }

	public class MonoBehaviour : Behaviour
	{
		internal ScriptState state = new ScriptState ();
		public Coroutine StartCoroutine (IEnumerator routine) { return Host.Scene.StartCoroutine (this, routine); }
		public void Invoke (string method, float time) { Host.Scene.AddInvoke (this, method, time); }

		// Calls a script message by name, public or private, with or without its one argument.
		internal object Call (string method, object arg)
		{
			MethodInfo m = Host.FindMethod (GetType (), method);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters ();
			try {
				return m.Invoke (this, ps.Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				return null;
			}
		}
		internal bool Has (string method) { return Host.FindMethod (GetType (), method) != null; }
		internal override Object CopyShallow ()
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyShallow ();
			copy.state = new ScriptState ();
			return copy;
		}
	}

	internal class ScriptState
	{
		public bool awoken, started, enabledCalled;
	}

	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute { }
	/// <summary>
	/// The menu path is ignored in this stub; Unity uses it to list the script in the Add Component
	/// menu.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu (string menu) { } }
}
