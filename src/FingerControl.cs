/*
 * Turns finger gestures into actions on the player's car, reached through the CarControl on
 * StaticInfo.Player, and into flags on the GamingEvent of the "UIEvent" object. Handlers are
 * subscribed only when the platform is not Android. A drag sets Speed, so the next release clears
 * it instead of jumping. An upward swipe in Walk or Speed spends boost. In the Slow state, either
 * five counted releases or a five-tap gesture calls CarVReturn.
 */
using UnityEngine;

public class FingerControl : MonoBehaviour
{
	GamingEvent gEvent;
	GameObject car;
    CarControl ct;


    /// <summary>
    /// Set by every drag move. While it is true, a release that would jump takes the else branch
    /// and only resets it.
    /// </summary>
    public bool Speed;

    public UIBar uibar;

    float StartPointX;
    float EndPointX;

	/// <summary>
	/// Removals in OnDisable check the same platform condition, so subscribe and unsubscribe always
	/// match.
	/// </summary>
	void  OnEnable (){
        if (Application.platform != RuntimePlatform.Android)
        {
            FingerGestures.OnFingerSwipe += OnFingerSwipe;
            FingerGestures.OnFingerDragMove += OnFingerDragMove;
            FingerGestures.OnFingerTap += OnFingerTap;
            FingerGestures.OnFingerDown += OnFingerDown;
            FingerGestures.OnFingerUp += OnFingerUp;
        }
	}
	public void  OnDisable (){
        if (Application.platform != RuntimePlatform.Android)
        {
            FingerGestures.OnFingerTap -= OnFingerTap;
            FingerGestures.OnFingerSwipe -= OnFingerSwipe;
            FingerGestures.OnFingerDragMove -= OnFingerDragMove;
            FingerGestures.OnFingerDown -= OnFingerDown;
            FingerGestures.OnFingerUp -= OnFingerUp;
        }
	}
	// Use this for initialization
	void Start ()
	{
		// Looked up by object name. Every handler except the drag handler uses it.
		gEvent = GameObject.Find ("UIEvent").GetComponent<GamingEvent> ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	/// <summary>
	/// 单指接触屏幕时调用
	/// </summary>
	/// <param name="fingerIndex">手指索引</param>
	/// <param name="fingerPos">屏幕中手指的坐标</param>

	void OnFingerDown (int fingerIndex, Vector2 fingerPos)
	{
		// Every new touch clears the speed-up flag that OnFingerSwipe sets.
		gEvent.isSpeedUp = false;
	} 
	/// <summary>
	/// 单指离开屏幕时调用
	/// </summary>
	void OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
        // Three screen regions are ignored. On an 800x480 screen the first is x above 720 with y
        // below 144. The other two are x above 720 or below 160, each with y above 408.
        if (fingerPos.x > (Screen.width * 0.9) && fingerPos.y < (Screen.height * 0.3))
        {
            return;
        }
        else if (fingerPos.x > (Screen.width * 0.9) && fingerPos.y > (Screen.height * 0.85))
        {
            return;
        }
        else if (fingerPos.x < (Screen.width * 0.2) && fingerPos.y > (Screen.height * 0.85))
        {
            return;
        }
        else if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Fly)
        {
            return;
        }
        else if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow)
        {
            // The release is counted before the pause check, so releases made during a pause still
            // count. Releases in Slow that have not reached 5 fall through to the jump test below,
            // which rejects Slow.
            gEvent.clickdown++;
            if (StaticInfo.IsGamePause) return;
            if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow && gEvent.clickdown == 5)
            {
                StaticInfo.Player.GetComponent<CarControl>().CarVReturn();
                gEvent.clickdown = 0;
                return;
            }
        }
        // A jump needs no drag since the last reset, a state other than Slow, Fly, Hurt or Death,
        // and an unpaused game.
        if ((!Speed) && (StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Slow && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Fly &&
            StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Hurt && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Death) && !StaticInfo.IsGamePause)
        {
            Debug.Log("跳跃调用123123");
            StaticInfo.Player.GetComponent<CarControl>().btn_Jump();
        }
        else
        {
            Speed = false;
        }
	}
	
	void  OnFingerSwipe ( int fingerIndex,  Vector2 startPos,  FingerGestures.SwipeDirection direction,  float velocity ){
        // A boost needs an upward swipe while Walk or Speed, and a bar value of at least 1.
        if (direction == FingerGestures.SwipeDirection.Up
            && (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Walk || StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Speed))
        {
               
                if (uibar.UIBar_Value1.Value >= 1)
                {
                    // Clears the UIBar's N2oAdd flag before the boost starts and sets isSpeedUp,
                    // which the next finger down clears.
                    uibar.N2oAdd = false;
                    StaticInfo.Player.GetComponent<CarControl>().speedUP();
                    gEvent.isSpeedUp = true;
                    Speed = false;
                }
            
        }
        else
        {
            // Any swipe that is not an upward one in Walk or Speed drops the drag flag.
            Speed = false;
        }
	}


    /// <summary>
    /// Uses the same ignored regions as OnFingerUp. It gives a second way out of Slow, by tap
    /// count, separate from gEvent.clickdown.
    /// </summary>
    void OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        if (fingerPos.x > (Screen.width * 0.9) && fingerPos.y < (Screen.height * 0.3))
        {
        }
        else if (fingerPos.x > (Screen.width * 0.9) && fingerPos.y > (Screen.height * 0.85))
        {
        }
        else if (fingerPos.x < (Screen.width * 0.2) && fingerPos.y > (Screen.height * 0.85))
        {
        }
        else if (tapCount == 5)
        {
                if (StaticInfo.IsGamePause) return;
                if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow)
                {
                    StaticInfo.Player.GetComponent<CarControl>().CarVReturn();
                }
        }
    }
    void  OnFingerDragMove ( int fingerIndex,  Vector2 fingerPos,  Vector2 delta ){

		Speed = true;
	}
	
	void CarFingerControl(){
		
		if (StaticInfo.IsGamePause)
			return;
		if (Application.platform == RuntimePlatform.Android) {
			
			foreach(Touch touch in Input.touches) {
				if (Input.touchCount == 1) {
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
					} 
					if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					} 
					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						

					}	
				}
				
			}
		
	}		
 }
	
}
