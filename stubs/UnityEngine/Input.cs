// Engine stand-in (not Unity): input as the host sets it (Host.SetMouse, PressKey, ...), read per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }
	public enum KeyCode { A, B, K, L, O, Escape }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static bool nextMouse, mouse, mouseBefore;
		internal static Vector2 mousePos;
		internal static Vector3 accel;
		/// <summary>
		/// No touches are ever reported: touchCount is always 0 and GetTouch throws for any index,
		/// unlike Unity on a touch device.
		/// </summary>
		static readonly Touch[] touchesNow = new Touch[0];
		internal static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode> (), keys = new HashSet<KeyCode> ();
		internal static readonly HashSet<string> nextButtonsUp = new HashSet<string> (), buttonsUp = new HashSet<string> ();

		internal static void NextFrame ()
		{
			mouseBefore = mouse;
			mouse = nextMouse;
			keys.Clear ();
			keys.UnionWith (nextKeys);
			nextKeys.Clear ();
			buttonsUp.Clear ();
			buttonsUp.UnionWith (nextButtonsUp);
			nextButtonsUp.Clear ();
		}
		internal static void Reset ()
		{
			nextMouse = mouse = mouseBefore = false;
			mousePos = Vector2.zero;
			accel = Vector3.zero;
			nextKeys.Clear ();
			keys.Clear ();
			nextButtonsUp.Clear ();
			buttonsUp.Clear ();
		}

		public static Vector3 mousePosition { get { return mousePos; } }
		public static bool GetMouseButton (int b) { return b == 0 && mouse; }
		public static int touchCount { get { return touchesNow.Length; } }
		public static Touch[] touches { get { return (Touch[])touchesNow.Clone (); } }
		public static Touch GetTouch (int i) { return touchesNow [i]; }
		public static bool GetKeyDown (KeyCode k) { return keys.Contains (k); }
		public static bool GetButtonUp (string name) { return buttonsUp.Contains (name); }
		public static Vector3 acceleration { get { return accel; } }
	}
}
