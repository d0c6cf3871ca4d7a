// Stand-in for the FingerGestures plug-in: static finger events raised by a small recogniser that reads
// UnityEngine.Input (one finger: mouse button 0; the host sets no touches) at the start of every frame, on real time.
// Its toolbox input side raises a tap (with its count) and a long press on the TBTap / TBLongPress of the
// object under the finger (a ray from the main camera).
using System.Reflection;
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down }
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);
	public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerTapEventHandler OnFingerTap;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerDragEndEventHandler OnFingerDragEnd;
	public static event FingerSwipeEventHandler OnFingerSwipe;

	// Pixels a finger moves before a drag begins; longest tap and gap between counted taps (s);
	// shortest swipe (pixels) and its lowest speed (pixels/s); time a finger is held still for a long press (s).
	const float DragThreshold = 5f, TapMaxDuration = 0.5f, TapMaxGap = 0.5f, SwipeMinDistance = 40f, SwipeMinVelocity = 200f, LongPressDuration = 1f;

	static bool down, dragging, longPressed;
	static Vector2 startPos, lastPos, lastTapPos;
	static float downTime, lastTapTime;
	static int taps;

	static FingerGestures()
	{
		Host.FrameStarted += Step;
	}

	static void Step()
	{
		bool pressed = Input.GetMouseButton(0);
		Vector2 pos = Input.mousePosition;
		if (pressed && !down)
		{
			down = true;
			dragging = longPressed = false;
			startPos = lastPos = pos;
			downTime = Time.realtimeSinceStartup;
			if (OnFingerDown != null) OnFingerDown(0, pos);
		}
		else if (pressed)
		{
			if (!dragging && (pos - startPos).magnitude > DragThreshold)
			{
				dragging = true;
				taps = 0;
				if (OnFingerDragBegin != null) OnFingerDragBegin(0, pos, startPos);
			}
			if (dragging && pos != lastPos && OnFingerDragMove != null)
				OnFingerDragMove(0, pos, pos - lastPos);
			lastPos = pos;
			if (!dragging && !longPressed && Time.realtimeSinceStartup - downTime >= LongPressDuration)
			{
				longPressed = true;
				RaiseToolbox("RaiseLongPress", pos, 0, pos);
			}
		}
		else if (down)
		{
			down = false;
			float held = Time.realtimeSinceStartup - downTime;
			if (OnFingerUp != null) OnFingerUp(0, pos, held);
			if (dragging)
			{
				if (OnFingerDragEnd != null) OnFingerDragEnd(0, pos);
				Vector2 d = pos - startPos;
				float v = d.magnitude / Mathf.Max(held, 0.0001f);
				if (d.magnitude >= SwipeMinDistance && v >= SwipeMinVelocity && OnFingerSwipe != null)
				{
					SwipeDirection dir = Mathf.Abs(d.x) > Mathf.Abs(d.y) ? (d.x > 0 ? SwipeDirection.Right : SwipeDirection.Left) : (d.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
					OnFingerSwipe(0, startPos, dir, v);
				}
			}
			else if (held <= TapMaxDuration)
			{
				taps = taps > 0 && Time.realtimeSinceStartup - lastTapTime <= TapMaxGap && (pos - lastTapPos).magnitude <= DragThreshold * 4 ? taps + 1 : 1;
				lastTapTime = Time.realtimeSinceStartup;
				lastTapPos = pos;
				if (OnFingerTap != null) OnFingerTap(0, pos, taps);
				RaiseToolbox("RaiseTap", pos, 0, pos, taps);
			}
		}
	}

	// Calls the toolbox scripts' Raise... method (TBTap.RaiseTap, TBLongPress.RaiseLongPress) on the object under the finger.
	static void RaiseToolbox(string method, Vector2 pos, params object[] args)
	{
		Camera cam = Camera.main;
		RaycastHit hit;
		if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(pos), out hit))
			return;
		foreach (TBComponent c in hit.collider.gameObject.GetComponents<TBComponent>())
		{
			MethodInfo m = c.GetType().GetMethod(method);
			if (m != null) m.Invoke(c, args);
		}
	}
}

// Stand-in for FingerGestures' toolbox handler signature.
public delegate void EventHandler<T>(T sender) where T : TBComponent;

// Stand-in for FingerGestures' toolbox base: finger data and a message sent to a target (or this object).
// FingerGestures' recogniser raises the gestures on it; a toolbox script starts that recogniser.
public class TBComponent : MonoBehaviour
{
	static TBComponent() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FingerGestures).TypeHandle); }

	public class Message
	{
		public bool enabled = true;
		public string methodName = "MethodToCall";
		public GameObject target;
		public Message() { }
		public Message(string methodName) { this.methodName = methodName; }
	}

	public int FingerIndex { get; protected set; }
	public Vector2 FingerPos { get; protected set; }

	protected bool Send(Message msg)
	{
		if (!enabled || !msg.enabled)
			return false;
		(msg.target != null ? msg.target : gameObject).SendMessage(msg.methodName, this, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
