/*
 * Drags a horizontal strip of level cards and selects cards by tapping. On Android, Update reads
 * Input.touches; elsewhere, FingerGestures events are used. Both routes feed the same ClickDown,
 * ClickUp and ClickDrag methods. On release, Update glides the strip at 0.8 units per frame to the
 * next 18-unit slot in the drag direction. One tap on a card selects it in init.curFrameId, and a
 * second tap on the same card calls levelEvent.EZInGameGo.
 */
using UnityEngine;

public class LevelGlide : MonoBehaviour {
	
	public Camera rayCamera;
	public GameObject[] frames;
	public LevelEvent levelEvent;
	public SelectLevelInit init;
	
	private int curFrameId;
	/// <summary>
	/// Stays true from drag start until the snap finishes; while it is set, ClickUp ignores the
	/// release, so a drag is not read as a tap.
	/// </summary>
	private bool isGlide = false;
	private Vector3 lastPos;
	private float frameOffsetX;
	private float remainder;
	private bool isAutoMove = false;
	private bool isGlideRight = false;
	private bool isGlideLeft = false;
	private Vector3 tempMovePos;
	
	/// <summary>
	/// Starts at -1, so the first tap on any card only selects it.
	/// </summary>
	private int lastFrameId = -1;

	private Vector3 lastMovePos;
	
	
	private void OnEnable()
	{
		if(Application.platform != RuntimePlatform.Android)
		{
			FingerGestures.OnFingerDown += OnFingerDown;
			FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
			FingerGestures.OnFingerDragMove += OnFingerDragMove;
			FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
			FingerGestures.OnFingerUp += OnFingerUp;
		}
	}
	
	private void OnDisable()
	{
		if(Application.platform != RuntimePlatform.Android)
		{
			FingerGestures.OnFingerDown -= OnFingerDown;
			FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
			FingerGestures.OnFingerDragMove -= OnFingerDragMove;
			FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
			FingerGestures.OnFingerUp -= OnFingerUp;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(isAutoMove)
		{
			if(isGlideRight)
			{
				// Steps of 0.8 rarely land on the target, so the strip is set onto it once it is
				// reached or passed; clearing isGlide ends the drag.
				float tarPos = tempMovePos.x + remainder;
				if(transform.position.x >= tarPos)
				{
					transform.position = new Vector3(tarPos, transform.position.y, transform.position.z);
					isGlideRight = false;
					isAutoMove = false;
					isGlide = false;
				}
				else
				{
					transform.Translate(Vector3.right * 0.8f);
				}
			}
			else if(isGlideLeft)
			{
				float tarPos = tempMovePos.x - remainder;
				if(transform.position.x <= tarPos)
				{
					transform.position = new Vector3(tarPos, transform.position.y, transform.position.z);
					isGlideLeft = false;
					isAutoMove = false;
					isGlide = false;
				}
				else
				{
					transform.Translate(Vector3.right * -0.8f);
				}
			}
		}
		TouchEvent();
	}
	
	private void TouchEvent()
	{
		if(init.isInGame)
		{
			return;
		}
		if(Application.platform == RuntimePlatform.Android)
		{
			foreach(Touch touch in Input.touches)
			{
				// Only single-finger input is handled.
				if(Input.touchCount == 1)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
						ClickDown(touch.position);
						lastPos = touch.position;
					}
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						// ClickUp runs first so it still sees isGlide and skips the tap when this
						// release ends a drag.
						ClickUp(touch.position);
						ClickDragEnd(touch.position);
					}

					if(Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						// A move starts a drag only once it is more than 30 pixels from where the
						// finger went down.
						if(Mathf.Abs(Vector3.Distance(lastPos, touch.position)) > 30)
						{
							if(!isGlide)
							{
								ClickDragBegin(touch.position);
							}
							ClickDragMove(touch.position);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// A tap that hits no card clears curFrameId.
	/// </summary>
	private void ClickDown(Vector3 fingerPos)
	{
		if(init.isInGame)
		{
			return;
		}
		curFrameId = -1;
		Ray ray = rayCamera.ScreenPointToRay(fingerPos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			curFrameId = GetLevelFrames(hit.collider.gameObject);
		}
	}
	
	private void ClickUp(Vector3 fingerPos)
	{
		if(isGlide)
		{
			return;
		}
		if(curFrameId != -1)
		{
			levelEvent.ac.GetSource("Eff1").PlayOneShot(levelEvent.ac.clips[levelEvent.ac.GetAudioClip("Eff1")]);
			if(lastFrameId != curFrameId)
			{
				init.curFrameId = curFrameId;
				lastFrameId = curFrameId;
			}
			else
			{
				init.curFrameId = curFrameId;
				lastFrameId = curFrameId;
				levelEvent.EZInGameGo();
			}
		}
	}
	
	private void ClickDragBegin(Vector3 fingerPos)
	{
		if(init.isInGame)
		{
			return;
		}
		Ray ray = rayCamera.ScreenPointToRay(fingerPos);
		Vector3 tempPos = rayCamera.ScreenToWorldPoint(fingerPos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit))
		{
			// A drag starts only when the press began on a card. frameOffsetX keeps the grab point
			// fixed: a finger at world x -50 with the strip at -80 gives 30, so the finger at -40
			// later puts the strip at -70.
			if(curFrameId != -1)
			{
				isGlide = true;
				frameOffsetX = tempPos.x - transform.position.x;
			}
		}
	}
	
	private void ClickDragMove(Vector3 fingerPos)
	{
		if(isGlide)
		{
			float moveX = rayCamera.ScreenToWorldPoint(fingerPos).x - frameOffsetX;
			// Clamped between -242 and -26, which is 12 slots of 18 units.
			if(moveX >= -26)
			{
				moveX = -26;
			}
			else if(moveX <= -242)
			{
				moveX = -242;
			}
			transform.position = new Vector3(moveX, transform.position.y, transform.position.z);
			// The direction comes from the previous drag sample and decides which way ClickDragEnd
			// snaps.
			if(transform.position.x - lastMovePos.x >= 0)
			{
				isGlideRight = true;
				isGlideLeft = false;
			}
			else
			{
				isGlideRight = false;
				isGlideLeft = true;
			}
			lastMovePos.x = transform.position.x;
		}
	}
	
	private void ClickDragEnd(Vector3 fingerPos)
	{
		float frameLength = 18;
		if(isGlide)
		{
			tempMovePos = transform.position;
			// C# % keeps the sign of the left side, and x+26 is at most 0, so remainder lies in
			// (-18, 0]. At x = -30 it is -4: gliding right makes it 4 and the target -26, while
			// gliding left makes it 14 and the target -44. An aligned x gives 0 either way.
			remainder = (transform.position.x + 26) % frameLength;
			if(isGlideRight)
			{
				remainder = frameLength - remainder;
				remainder %= frameLength;
			}
			else if(isGlideLeft)
			{
				remainder = frameLength + remainder;
				remainder %= frameLength;
			}
			
			// At either end of the clamp there is nothing to snap to.
			if(transform.position.x >= -26)
			{
				remainder = 0;
			}
			else if(transform.position.x <= -242)
			{
				remainder = 0;
			}
			isAutoMove = true;
		}
	}
	
	private void OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		ClickDown(fingerPos);
	}
	
	private void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		ClickUp(fingerPos);
	}
	
	private void OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		ClickDragBegin(fingerPos);
	}
	
	private void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		ClickDragMove(fingerPos);
	}
	
	private void OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		ClickDragEnd(fingerPos);
	}
	
	private int GetLevelFrames(GameObject frame)
	{
		for (int i = 0; i < frames.Length; i++)
		{
			// Matches by name, so the first card with a given name wins; a collider that is not a
			// card gives -1.
			if(frames[i].name.Equals(frame.name))
			{
				return i;
			}
		}
		return -1;
	}
}
