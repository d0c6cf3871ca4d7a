/*
 * Drives a sideways-sliding row of player frames from touch input and then lets FixedUpdate
 * animate the row to rest. Input comes from FingerGestures events on non-Android platforms and
 * from polling Input.touches on Android, and both routes go into ClickDown, ClickUp,
 * ClickDragBegin, ClickDragMove and ClickDragEnd. Those handlers only set flags and targets.
 * FixedUpdate reads them, moves the transform step by step, and sets isFixed when a move lands.
 * Slots sit 12 units apart on x, and -60 and 12 are the two ends of the row.
 */
using UnityEngine;

public class GlideEvent : MonoBehaviour {

	public Camera rayCamera;
	public SelectEvent selectEvent;
	/// <summary>
	/// Index taken from the tapped collider's name, or -1 when the hit object is not a player
	/// frame.
	/// </summary>
	private int playerFrameId;
	
	/// <summary>
	/// Horizontal gap between the grabbed point and the transform, so the row does not jump under
	/// the finger while dragging.
	/// </summary>
	private float frameOffsetX;
	/// <summary>
	/// Units per fixed step for the spring-back past either end. It is reset to 3 at drag end and
	/// decays to a floor of 0.8.
	/// </summary>
	private float returnSpeed = 3f;
	
	public bool isFixed;
	private Vector3 lastPos;
	
	/// <summary>
	/// Slot the row should settle on. Its target x is autoMoveId * -12, so ids -1 through 5 cover x
	/// 12 down to -60.
	/// </summary>
	public int autoMoveId;
	public int lastAutoMoveId;
	private float autoPosX;
	private bool isAutoMove;
	
	private bool isSureAuto;
	private float tempAutoFrameX;
	private bool isAutoMoveRight;
	private bool isAutoMoveLeft;
	private Vector3 lastFingerPos;
	
	private bool isGlide;
	private Vector3 startColliderPos;
	private bool glideLeft;
	private bool glideRight;
	private bool glideReturnLeft;
	private bool glideReturnRight;
	/// <summary>
	/// Distance from the release point to the nearest slot in the glide direction, set in
	/// ClickDragEnd.
	/// </summary>
	private float frameRemainder;
	private float onlyFramePosX;
	/// <summary>
	/// True until onlyFramePosX is fixed for the current glide, so the snap target is computed once
	/// and not every step.
	/// </summary>
	private bool isOnly = true;

	/// <summary>
	/// Event subscription is skipped on Android because TouchEvent polls touches there.
	/// </summary>
	void OnEnable(){
		if(Application.platform != RuntimePlatform.Android){
			FingerGestures.OnFingerDown += OnFingerDown;
			FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
			FingerGestures.OnFingerDragMove += OnFingerDragMove;
			FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
			FingerGestures.OnFingerUp += OnFingerUp;
		}
	}
	
	void OnDisable(){
		if(Application.platform != RuntimePlatform.Android){
			FingerGestures.OnFingerDown -= OnFingerDown;
			FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
			FingerGestures.OnFingerDragMove -= OnFingerDragMove;
			FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
			FingerGestures.OnFingerUp -= OnFingerUp;
		}
	}

	void Start () {
	
	}
	
	void Update () {
		TouchEvent();
	}

	void FixedUpdate(){
		// Tap-driven move: 3 units per fixed step toward autoPosX, set exactly onto it when
		// reached or passed.
		if(isAutoMove){
			if(isAutoMoveRight){
				if(transform.position.x >= autoPosX){
					transform.position = new Vector3(autoPosX,transform.position.y,transform.position.z);
					isAutoMoveRight = false;
					isFixed = true;
					isAutoMove = false;
				}else{
					transform.Translate(Vector3.right * 3f);
				}
			}else if(isAutoMoveLeft){
				if(transform.position.x <= autoPosX){
					transform.position = new Vector3(autoPosX,transform.position.y,transform.position.z);
					isAutoMoveLeft = false;
					isFixed = true;
					isAutoMove = false;
				}else{
					transform.Translate(Vector3.right * -3f);
				}
			}
		}
		// Snap and spring-back run only after the finger lifts, because during a drag
		// ClickDragMove sets the position.
		if(!isGlide){
			// Past the -60 end the step shrinks 3, 2.8, 2.6 and so on down to 0.8, so the row
			// eases back to the end slot.
			if(glideReturnRight){
				if(transform.position.x >= -60f){
					transform.position = new Vector3(-60f,transform.position.y,transform.position.z);
					glideReturnRight = false;
					isFixed = true;
				}else{
					transform.Translate(Vector3.right * returnSpeed);
					returnSpeed -= 0.2f;
					if(returnSpeed <= 0.8f){
						returnSpeed = 0.8f;
					}
				}
			}else if(glideReturnLeft){
				if(transform.position.x <= 12f){
					transform.position = new Vector3(12f,transform.position.y,transform.position.z);
					glideReturnLeft = false;
					isFixed = true;
				}else{
					transform.Translate(Vector3.right * -returnSpeed);
					returnSpeed -= 0.2f;
					if(returnSpeed <= 0.8f){
						returnSpeed = 0.8f;
					}
				}
			}else if(glideRight){
				if(isOnly){
					onlyFramePosX = transform.position.x + frameRemainder;
					isOnly = false;
				}
				if(transform.position.x >= onlyFramePosX){
					transform.position = new Vector3(onlyFramePosX,transform.position.y,transform.position.z);
					glideRight = false;
					glideLeft = false;
					isFixed = true;
				}else{
					transform.Translate(Vector3.right * 1f);
				}
			}else if(glideLeft){
				if(isOnly){
					onlyFramePosX = transform.position.x - frameRemainder;
					isOnly = false;
				}
				if(transform.position.x <= onlyFramePosX){
					transform.position = new Vector3(onlyFramePosX,transform.position.y,transform.position.z);
					glideRight = false;
					glideLeft = false;
					isFixed = true;
				}else{
					transform.Translate(Vector3.right * -1f);
				}
			}
		}
	}

	/// <summary>
	/// Runs on Android only and ignores input while selectEvent.isEffective is false. Movement
	/// counts as a drag only when it is more than 30 pixels from the touch-down point.
	/// </summary>
	void TouchEvent(){
		if(!selectEvent.isEffective){
			return;
		}
		if(Application.platform == RuntimePlatform.Android){
			foreach (Touch t in Input.touches) {
				if(Input.touchCount == 1){
					if(Input.GetTouch(0).phase == TouchPhase.Began){
						ClickDown(t.position);
						lastPos = t.position;
					}
					if(Input.GetTouch(0).phase == TouchPhase.Ended){
						ClickUp(t.position);
						ClickDragEnd(t.position);
					}
					if(Input.GetTouch(0).phase == TouchPhase.Moved && Mathf.Abs(Vector3.Distance(lastPos,t.position)) > 30f){
						if(!isGlide){
							ClickDragBegin(t.position);
						}
						ClickDragMove(t.position);
					}
				}
			}
		}
	}

	/// <summary>
	/// Tapping frame n sets autoMoveId to n-1. For example, frame 3 gives target x -24. Ignored
	/// while selectEvent.isInGame is true.
	/// </summary>
	void ClickDown(Vector3 fingerPos){
		if(selectEvent.isInGame){
			return;
		}
		Ray ray = rayCamera.ScreenPointToRay(fingerPos);
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(ray,out hit)){
			playerFrameId = GetPlayerFrameId(hit.collider.gameObject);
			if(playerFrameId != -1){
				autoMoveId = playerFrameId - 1;
			}
		}
	}
	
	void ClickUp(Vector3 fingerPos){
		if(!selectEvent.isEffective){
			return;
		}
		if(isGlide){
			return;
		}
		// An auto-move starts only when the tapped slot differs from the last one, and the
		// direction comes from comparing the current x with the target.
		if(lastAutoMoveId != autoMoveId){
			isAutoMove = true;
			autoPosX = autoMoveId * -12f;
			tempAutoFrameX = transform.position.x;
			if(tempAutoFrameX > autoPosX){
				isAutoMoveRight = false;
				isAutoMoveLeft = true;
			}else{
				isAutoMoveLeft = false;
				isAutoMoveRight = true;
			}
			glideRight = false;
			glideLeft = false;
			lastAutoMoveId = autoMoveId;
			AudioControlUI ac = selectEvent.ac;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}

	void ClickDragBegin(Vector3 fingerPos){
		if(!selectEvent.isEffective){
			return;
		}
		// A drag cannot start during a tap-driven move, and starts only when the ray hits a player
		// frame.
		if(isAutoMove){
			return;
		}
		
		Ray ray = rayCamera.ScreenPointToRay(fingerPos);
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(ray,out hit)){
			if(GetPlayerFrameId(hit.collider.gameObject) != -1){
				isAutoMove = false;
				isFixed = false;
				isGlide = true;
				frameOffsetX = hit.point.x - transform.position.x;
			}
		}
	}
	
	/// <summary>
	/// Follows the finger. Past either end, two thirds of the overshoot is taken off (at x 21, 6 is
	/// subtracted) to give resistance, and x is capped at 30. Direction comes from finger movement
	/// since the previous call.
	/// </summary>
	void ClickDragMove(Vector3 fingerPos){
		if(isGlide){
			Vector3 moveWorldPos = rayCamera.ScreenToWorldPoint(fingerPos);
			float tempFramePosX = moveWorldPos.x - frameOffsetX;
			if(transform.position.x > 12f){
				tempFramePosX -= ((transform.position.x - 12f) / 18f * 12f);
			}
			if(transform.position.x < -60f){
				tempFramePosX -= ((transform.position.x + 60f) / 18f * 12f);
			}
			if(tempFramePosX >= 30){
				tempFramePosX = 30f;
			}
			transform.position = new Vector3(tempFramePosX,transform.position.y,transform.position.z);
			
			if(fingerPos.x - lastFingerPos.x >= 0f){
				glideRight = true;
				glideLeft = false;
			}else{
				glideRight = false;
				glideLeft = true;
			}
			lastFingerPos = fingerPos;
		}
	}

	void ClickDragEnd(Vector3 fingerPos){
		if(isGlide){
			//还原单步滑动标志
			onlyFramePosX = 0f;
			isOnly = true;
			//初始化返回速度
			if(transform.position.x > 12f){
				glideReturnLeft = true;
				glideRight = false;
				glideLeft = false;
				returnSpeed = 3f;
			}
			if(transform.position.x < -60f){
				glideReturnRight = true;
				glideRight = false;
				glideLeft = false;
				returnSpeed = 3f;
			}
			//滑动偏移定位
			frameRemainder = transform.position.x % 12f;
			if(glideRight){
				frameRemainder = 12f - frameRemainder;
				frameRemainder = frameRemainder % 12f;
			}else if(glideLeft){
				frameRemainder = 12f + frameRemainder;
				frameRemainder = frameRemainder % 12f;
			}
			isGlide = false;
			AudioControlUI ac = selectEvent.ac;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	
	void OnFingerDown(int fingerIndex , Vector2 fingerPos){
		ClickDown(fingerPos);
	}
	void OnFingerUp(int fingerIndex , Vector2 fingerPos, float timeHeldDown){
		ClickUp(fingerPos);
	}
	void OnFingerDragBegin(int fingerIndex , Vector2 fingerPos, Vector2 startPos){
		ClickDragBegin(fingerPos);
	}
	void OnFingerDragMove(int fingerIndex , Vector2 fingerPos, Vector2 delta){
		ClickDragMove(fingerPos);
	}
	void OnFingerDragEnd(int fingerIndex , Vector2 fingerPos){
		ClickDragEnd(fingerPos);
	}

	/// <summary>
	/// Matches the names playerFrame0 through playerFrame(playerCount-1) and returns -1 for
	/// anything else.
	/// </summary>
	int GetPlayerFrameId(GameObject obj){
		for(int i = 0;i < SelectPlayerInit.playerCount;i++){
			if(obj.name.Equals("playerFrame" + i)){
				return i;
			}
		}
		return -1;
	}

}
