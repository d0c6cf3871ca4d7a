// Engine stand-in (not Unity): the built-in components as plain state the scripts set and read — legacy Animation
// (a blank clip has length 0), AudioSource, Rigidbody integrated plainly, colliders, Renderer, Camera,
// ParticleSystem — and the Android Java bridge, which reaches no Java and only records calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum ForceMode { Force, Impulse }
	[Flags]
	public enum RigidbodyConstraints { FreezeRotationZ = 64 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1, time;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		readonly List<AnimationState> states = new List<AnimationState> ();

		internal override Object CopyShallow ()
		{
			Animation a = (Animation)base.CopyShallow ();
			typeof(Animation).GetField ("states", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue (a, new List<AnimationState> ());
			foreach (AnimationState s in states) a.AddClip (s.clip, s.name);
			return a;
		}
		AnimationState State (string name)
		{
			foreach (AnimationState s in states) if (s.name == name) return s;
			AnimationState st = new AnimationState { name = name, clip = new AnimationClip { name = name } };
			states.Add (st);
			return st;
		}
		/// <summary>
		/// Any name, known or not, adds a state with a blank clip of length 0 and returns it; Unity
		/// gives null for an unknown name.
		/// </summary>
		public AnimationState this [string name] { get { return State (name); } }
		public IEnumerator GetEnumerator () { return states.ToArray ().GetEnumerator (); }
		public void AddClip (AnimationClip c, string name)
		{
			AnimationState s = State (name);
			s.clip = c ?? new AnimationClip { name = name };
			s.wrapMode = s.clip.wrapMode;
		}
		public AnimationClip GetClip (string name) { return State (name).clip; }
		public bool Play () { return clip == null ? states.Count > 0 && Play (states [0].name) : Play (clip.name); }
		/// <summary>
		/// A name with no clip still plays here and returns true, because State adds it; Unity
		/// returns false and plays nothing.
		/// </summary>
		public bool Play (string name)
		{
			foreach (AnimationState s in states) s.enabled = false;
			AnimationState st = State (name);
			st.enabled = true;
			st.time = 0;
			return true;
		}
		public void Stop () { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		public void Stop (string name) { AnimationState s = State (name); s.enabled = false; s.time = 0; }
		public bool IsPlaying (string name) { foreach (AnimationState s in states) if (s.name == name) return s.enabled; return false; }
		public bool isPlaying { get { return states.Exists (s => s.enabled); } }

		// Advanced by the frame loop before Update: a state past its length stops unless it loops.
		internal void Advance (float dt)
		{
			foreach (AnimationState s in states) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
				if (w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever && s.time >= s.length) s.enabled = false;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, time;
		public bool mute, loop, isPlaying;
		public AudioClip lastOneShot;
		public int oneShots;
		public void Play () { isPlaying = true; time = 0; }
		public void Stop () { isPlaying = false; time = 0; }
		public void PlayOneShot (AudioClip c) { lastOneShot = c; oneShots++; }
		internal void Advance (float dt)
		{
			if (!isPlaying) return;
			time += dt;
			if (!loop && (clip == null || time >= clip.length)) isPlaying = false;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public float mass = 1, drag;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		internal Vector3 pendingDv;

		public void AddForce (float x, float y, float z) { AddForce (new Vector3 (x, y, z), ForceMode.Force); }
		public void AddForce (float x, float y, float z, ForceMode mode) { AddForce (new Vector3 (x, y, z), mode); }
		public void AddForce (Vector3 f, ForceMode mode)
		{
			switch (mode) {
			case ForceMode.Force: pendingDv += f / mass * Time.fixedDeltaTime; break;
			default: pendingDv += f / mass; break;
			}
		}
		public void AddRelativeForce (Vector3 f, ForceMode mode) { AddForce (transform.rotation * f, mode); }
		public void Sleep () { velocity = Vector3.zero; }
		/// <summary>
		/// An empty body here, where Unity wakes the body.
		/// </summary>
		public void WakeUp () { }

		/// <summary>
		/// Only the position moves: constraints and centerOfMass are never read and no rotation is
		/// integrated, whereas Unity also turns the body.
		/// </summary>
		internal void Step (float dt)
		{
			Vector3 dv = pendingDv;
			pendingDv = Vector3.zero;
			if (isKinematic) return;
			velocity += dv;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Mathf.Clamp01 (1 - drag * dt);
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 Extents { get { return transform.lossyScale * 0.5f; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center { get { return transform.TransformPoint (center); } }
		internal override Vector3 Extents { get { Vector3 s = Vector3.Scale (transform.lossyScale, size) * 0.5f; return new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z)); } }
	}

	public struct WheelHit
	{
	}

	// Ground contact is the host's part: it sets isGrounded as the physics engine would.
	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.1f, rpm;
		public bool isGrounded;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);

		internal static void Step (float dt, IEnumerable<GameObject> objects)
		{
			foreach (GameObject go in new List<GameObject> (objects))
				if (go.activeInHierarchy && !go.destroyed) { Rigidbody rb = go.rigidbody; if (rb != null) rb.Step (dt); }
		}

		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast (ray.origin, ray.direction, out hit, float.PositiveInfinity); }
		public static bool Raycast (Vector3 origin, Vector3 dir, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit ();
			bool found = false;
			dir = dir.normalized;
			foreach (GameObject go in Host.Scene.Objects ()) {
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider> ()) {
					float d;
					if (!c.enabled || c is WheelCollider || !Slab (origin, dir, c.Center, c.Extents, out d) || d > distance || (found && d >= hit.distance)) continue;
					found = true;
					hit.distance = d;
					hit.point = origin + dir * d;
					hit.collider = c;
					// The normal is the reversed ray direction, not the normal of the face hit as
					// in Unity.
					hit.normal = -dir;
				}
			}
			return found;
		}
		// Ray against an axis-aligned box.
		static bool Slab (Vector3 o, Vector3 d, Vector3 c, Vector3 e, out float dist)
		{
			float tmin = 0, tmax = float.PositiveInfinity;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { c.x - e.x, c.y - e.y, c.z - e.z }, hi = { c.x + e.x, c.y + e.y, c.z + e.z };
			dist = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (dd [i]) < 1e-8f) { if (oo [i] < lo [i] || oo [i] > hi [i]) return false; continue; }
				float t1 = (lo [i] - oo [i]) / dd [i], t2 = (hi [i] - oo [i]) / dd [i];
				tmin = Math.Max (tmin, Math.Min (t1, t2));
				tmax = Math.Min (tmax, Math.Max (t1, t2));
				if (tmin > tmax) return false;
			}
			dist = tmin;
			return true;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material () { }
		public Material (Material source) { color = source.color; name = source.name; }
	}

	public class Renderer : Component
	{
		Material mat;
		public Material[] materials = new Material[] { new Material () };
		/// <summary>
		/// Reading material returns the stored Material itself rather than a per-renderer copy as
		/// Unity does, so a change of its color reaches every holder of that object.
		/// </summary>
		public Material material { get { return materials.Length > 0 ? materials [0] : (mat = mat ?? new Material ()); } set { if (materials.Length > 0) materials [0] = value; else mat = value; } }
		internal override Object CopyShallow ()
		{
			Renderer r = (Renderer)base.CopyShallow ();
			r.materials = Array.ConvertAll (materials, m => new Material (m));
			return r;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, farClipPlane = 1000;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main {
			get {
				foreach (GameObject go in Host.Scene.Objects ())
					if (go.tag == "MainCamera" && go.activeInHierarchy) { Camera c = go.camera; if (c != null && c.enabled) return c; }
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		float HalfHeight (float dist) { return orthographic ? orthographicSize : dist * (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2); }

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float h = HalfHeight (p.z);
			Vector3 local = new Vector3 ((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint (Vector3 w)
		{
			Vector3 local = Quaternion.Inverse (transform.rotation) * (w - transform.position);
			float h = HalfHeight (local.z);
			if (h == 0) h = 1e-6f;
			return new Vector3 ((local.x / (h * aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}
		public Ray ScreenPointToRay (Vector3 p)
		{
			if (orthographic) return new Ray (ScreenToWorldPoint (new Vector3 (p.x, p.y, 0)), transform.forward);
			return new Ray (transform.position, ScreenToWorldPoint (new Vector3 (p.x, p.y, 1)) - transform.position);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying, isPaused;
		public float emissionRate;
		/// <summary>
		/// Unity's Play() also plays child systems by default; here only Play(true) does, and no
		/// particles are emitted either way.
		/// </summary>
		public void Play () { isPlaying = true; isPaused = false; }
		public void Play (bool withChildren) { Play (); if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem> ()) p.Play (); }
		public void Stop () { isPlaying = false; isPaused = false; }
		public void Pause () { if (isPlaying) { isPlaying = false; isPaused = true; } }
	}

	// Reaches no Java: records each call in Host.Calls; answers from the Java side are the host's part.
	public class AndroidJavaObject
	{
		internal readonly string className;
		public AndroidJavaObject (string className, params object[] args) { this.className = className; Host.Calls.Add ("new " + className); }
		public void Call (string method, params object[] args) { Host.Calls.Add (className + "." + method + "(" + string.Join (", ", args) + ")"); }
		/// <summary>
		/// Any type other than AndroidJavaObject gives default(T), where Unity would return the
		/// Java field's value.
		/// </summary>
		public T GetStatic<T> (string field)
		{
			Host.Calls.Add (className + "." + field);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject (className + "." + field) : default(T);
		}
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}
