/*
 * Handles in-game input and the gameplay UI buttons. The EZ... handlers are called by name from UI
 * buttons. On Android, Update polls single-finger touches and passes them through ClickDown,
 * ClickUp and the drag methods. A tap makes the car jump, a quick rightward swipe ends in a speed
 * boost, and repeated taps while the car is Slow restore normal speed. The pause, shop and exit
 * dialogs freeze the game by setting Time.timeScale to 0, and their return handlers set it back to
 * 1. Menu buttons leave the scene by setting LoadingInit.loadType and UISkip.curScene, spawning
 * the loading prefab and hiding uiParent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GamingEvent : MonoBehaviour {

    /// <summary>
    /// Time scale captured by EZStop and EZGameShop just before they set it to 0.
    /// </summary>
    private float curTimeScale;

    public GameObject gamePanel;
    public GameUIData uiData;
    public GameObject uiParent;

    private Camera uiCamera;

    public SpriteText rocketText;

	/// <summary>
	/// Set together by the three shop buttons: clickNum holds the chosen item (1 to 3) and
	/// isBuySucceed flags the choice. Nothing in this class clears either.
	/// </summary>
	public bool isBuySucceed = false;
	public int clickNum = 0;
	
	/// <summary>
	/// Where the current touch began; a move counts as a drag only once the finger is more than 30
	/// pixels from here.
	/// </summary>
	private Vector3 lastPos;
	/// <summary>
	/// True from the start of a drag until it ends or times out; while set, ClickUp and
	/// EZPlayerJump do nothing.
	/// </summary>
	private bool isGlide;
	/// <summary>
	/// Seconds accumulated across move events of the current drag; past 0.5 the drag is abandoned.
	/// </summary>
	private float fTime;
	/// <summary>
	/// Finger position when the drag began, used to measure the rightward swipe distance.
	/// </summary>
	private Vector3 lastFingerPos;
    /// <summary>
    /// Set when the latest move was more than 50 pixels right of the drag start within 0.5 s;
    /// ClickDragEnd then tries the boost.
    /// </summary>
    private bool isThruster = false;

    /// <summary>
    /// Presses counted while the car is Slow; the fifth press restores normal speed and resets the
    /// count to 0.
    /// </summary>
    public int clickdown = 0;
    /// <summary>
    /// Set when a swipe triggers a boost, and cleared on the next touch down.
    /// </summary>
    public bool isSpeedUp = false;
    /// <summary>
    /// While true, the next tap or jump press clears it instead of jumping. A press that fails the
    /// jump test for any other reason also clears it.
    /// </summary>
    public bool Speed = false;
    public UIBar uibar;

	
	
	/// <summary>
	/// Recorded in Start so that EZReload reloads the same scene.
	/// </summary>
	private string curScene = string.Empty;

    /// <summary>
    /// The pause and shop buttons get their target panels once, on the first unpaused frame at or
    /// after the 3-second mark.
    /// </summary>
    private bool buttonsNeedSetup = true;
    public GameObject exitGame;
    private GameObject curExitGame;

	// Use this for initialization
	void Start () {
        curScene = Application.loadedLevelName;

        // GameObject.Find returns null when no object is named UICamera, and reading .camera would
        // then throw.
        uiCamera = GameObject.Find("UICamera").camera;

        ChangePropText();
    }

    // Update is called once per frame
    void Update() {
        // Until StaticInfo.CurrentTime reaches 3, and while paused, neither the back key nor the
        // button setup is handled.
        if (!StaticInfo.IsGamePause && StaticInfo.CurrentTime >= 3) {

            // On the Android back key, any evaluate popup is closed first. The exit dialog then
            // opens unless a win tip or revive prompt is showing.
            if (Application.platform == RuntimePlatform.Android) {
                if (Input.GetKeyDown(KeyCode.Escape)) {
                    if (uiData.curEvaluate != null) {
                        Destroy(uiData.curEvaluate);
                        uiData.curEvaluate = null;
                    }

                    if (uiData.curWinTip == null && uiData.curRevive == null) {
                        CreateExitGame();
                    }
                }
            }

            if (buttonsNeedSetup) {
                UIBtnChangePanel btCP = GameObject.Find("Btn_Stop").GetComponent<UIBtnChangePanel>();
                btCP.panel = "PausePanel";

                UIBtnChangePanel btShop = GameObject.Find("Btn_Shop").GetComponent<UIBtnChangePanel>();
                btShop.panel = "ShopPanel";

                if (StaticInfo.Profile != null) {
                    // During any of the three guide stages, the panels are cleared so that the
                    // pause and shop buttons open nothing.
                    if (StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2 || StaticInfo.Profile.isGudie3) {
                        btCP.panel = string.Empty;

                        btShop.panel = string.Empty;
                    }
                }

                buttonsNeedSetup = false;
            }

        }

        // Touch input is handled outside the 3-second gate and only stops while paused.
        if (!StaticInfo.IsGamePause) {
            TouchEvent();
        }
    }

    /// <summary>
    /// Event to store by UI tool - FlyButton
    /// </summary>
    void EZCarFly() {
        // Ignored while paused, while the fly button is on cooldown, or during the first two guide
        // stages.
        if (StaticInfo.IsGamePause || StaticInfo.Player.GetComponent<CarControl>().FlyBtnCD) {
            return;
        }

        if (StaticInfo.Profile != null) {
            if (StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2) {
                return;
            }
        }

        // On Android outside the map-select mode, a per-level click count is read from
        // PlayerPrefs, incremented and written back.
        if (Application.platform == RuntimePlatform.Android) {

            if (CoverEvent.modelType != ModelType.SelectMapModel) {
                int curIndex = StaticInfo.SelectedLevelIndex;

                // Level indices 97 and 98 are folded onto slots 0 and 1, so they share those
                // counters; for example, index 98 reads and writes FlyBtnClickCount1.
                if (curIndex == 97) {
                    curIndex = 0;
                }

                if (curIndex == 98) {
                    curIndex = 1;
                }
                StaticTalkingData.FlyBtnClickCounts[curIndex] = PlayerPrefs.GetInt("FlyBtnClickCount" + curIndex, 0);

                StaticTalkingData.FlyBtnClickCounts[curIndex]++;

                Dictionary<string, object> dic0 = new Dictionary<string, object>();
                dic0.Add(curIndex.ToString(), StaticTalkingData.FlyBtnClickCounts[curIndex]);
                PlayerPrefs.SetInt("FlyBtnClickCount" + curIndex, StaticTalkingData.FlyBtnClickCounts[curIndex]);
            }

        }

        // The rocket label is refreshed from the profile after the fly action.
        StaticInfo.Player.GetComponent<CarControl>().Btn_Fly();
        ChangePropText();

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// Event to store by UI tool - RocketButton
    /// </summary>
    void EZCarRocket() {
        // Ignored while paused, when no rocket ejectors remain, or during the first two guide
        // stages.
        if (StaticInfo.IsGamePause || StaticInfo.Profile.RocketEjectorCount == 0) {
		    return;
        }

        if (StaticInfo.Profile != null) {
            if (StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2) {
                return;
            }
        }

        if (Application.platform == RuntimePlatform.Android) {

            if (CoverEvent.modelType != ModelType.SelectMapModel) {
                int curIndex = StaticInfo.SelectedLevelIndex;

                if (curIndex == 97) {
                    curIndex = 0;
                }

                if (curIndex == 98) {
                    curIndex = 1;
                }

                TalkingDataGA.SetLogOn();
                // Uses the same per-level counting as the fly button, under the
                // RocketBtnClickCounts key.
                StaticTalkingData.RocketBtnClickCounts[curIndex] = PlayerPrefs.GetInt("RocketBtnClickCounts" + curIndex, 0);

                StaticTalkingData.RocketBtnClickCounts[curIndex]++;

                Dictionary<string, object> dic0 = new Dictionary<string, object>();
                dic0.Add(curIndex.ToString(), StaticTalkingData.RocketBtnClickCounts[curIndex]);
                PlayerPrefs.SetInt("RocketBtnClickCounts" + curIndex, StaticTalkingData.RocketBtnClickCounts[curIndex]);
            }

        }

        // After Rocket_Car runs, ChangePropText redraws the label from the profile's
        // RocketEjectorCount.
        StaticInfo.Player.GetComponent<CarControl>().Rocket_Car();
        ChangePropText();

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// Shows the profile's rocket ejector count; it does nothing when there is no profile.
    /// </summary>
    public void ChangePropText() {
        if (StaticInfo.Profile != null) {
            rocketText.Text = StaticInfo.Profile.RocketEjectorCount.ToString();
        }
    }

    /// <summary>
    /// Event to store by UI tool - StopButton
    /// </summary>
    void EZStop() {
        // Pausing is refused during the guide stages, while paused, before the 3-second mark, or
        // while an evaluate frame is open.
        if (StaticInfo.Profile != null) {
            if (StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2 || StaticInfo.Profile.isGudie3) {
                return;
            }
        }

        if (StaticInfo.IsGamePause || StaticInfo.CurrentTime < 3 || uiData.curEvaluateFrame != null) {
            return;
        }

        // Any open evaluate popup is closed before the game freezes.
        if (uiData.curEvaluate != null) {
            Destroy(uiData.curEvaluate);
            uiData.curEvaluate = null;
        }

        // With the scale at 0, time-scaled movement stops while the pause panel is shown;
        // EZPauseReturn sets it back to 1.
        curTimeScale = Time.timeScale;
        Time.timeScale = 0;

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// Event to store by UI tool - ReloadButton
    /// </summary>
    void EZReload() {
        // Reloads the scene recorded in Start, with loading type 0.
        LoadingInit.loadType = 0;
        Application.LoadLevel(curScene);

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// Event to store by UI tool - PauseReturnButton
    /// </summary>
    void EZPauseReturn() {
        Time.timeScale = 1;

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// Event to store by UI tool - PauseRestartButton
    /// </summary>
    void EZPauseRestart() {
        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }

        // Time must run again, because the pause left it at 0.
        Time.timeScale = 1;
        GameObject load = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
        load.transform.position = uiData.UIParent.transform.position;
        load.name = "LoadingPrefabs";
        // The loading prefab is placed at the UI root's position and takes over; uiParent is
        // hidden so the game UI no longer shows.
        uiParent.SetActiveRecursively(false);
        
        // Frees assets and memory before the next scene loads.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Event to store by UI tool - PauseSelectLevelButton
    /// </summary>
    void EZPauseSelectLevel() {
        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }

        Time.timeScale = 1;

        // The destination depends on the mode. In the endless mode with a rank set, it goes to the
        // cover and clears the rank; without a rank, to map select. In other modes, to level select.
        if (CoverEvent.modelType == ModelType.SelectMapModel) {
            if (StaticInfo.CurrentRank != null) {
                StaticInfo.CurrentRank = null;
                LoadingInit.loadType = 3;
                UISkip.curScene = (int)UISkip.UIScene.Cover;
                GameObject load = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
                load.transform.position = uiData.UIParent.transform.position;
                load.name = "LoadingPrefabs";
                uiParent.SetActiveRecursively(false);

                // IsGamePause stays true, so Update stops handling touches while the loading
                // prefab runs.
                StaticInfo.IsGamePause = true;
            } else {
                LoadingInit.loadType = 3;
                UISkip.curScene = (int)UISkip.UIScene.SelectMap;
                GameObject load = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
                load.transform.position = uiData.UIParent.transform.position;
                load.name = "LoadingPrefabs";
                uiParent.SetActiveRecursively(false);

                StaticInfo.IsGamePause = true;
            }
        } else {
            LoadingInit.loadType = 3;
            UISkip.curScene = (int)UISkip.UIScene.SelectLevel;
            GameObject load = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
            load.transform.position = uiData.UIParent.transform.position;
            load.name = "LoadingPrefabs";
            uiParent.SetActiveRecursively(false);

            StaticInfo.IsGamePause = true;
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Event to store by UI tool - PauseHomeButton
    /// </summary>
    void EZPauseHome() {
        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }

        // The rank is cleared before returning to the cover, as in the ranked branch of
        // EZPauseSelectLevel.
        if (StaticInfo.CurrentRank != null) {
            StaticInfo.CurrentRank = null;
        }

        Time.timeScale = 1;

        LoadingInit.loadType = 3;
        UISkip.curScene = (int)UISkip.UIScene.Cover;
        GameObject load = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
        load.transform.position = uiData.UIParent.transform.position;
        load.name = "LoadingPrefabs";
        uiParent.SetActiveRecursively(false);

        StaticInfo.IsGamePause = true;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Uses the same guards as EZStop and also freezes time, but leaves any evaluate popup open.
    /// </summary>
    void EZGameShop() {
        if (StaticInfo.Profile != null) {
            if (StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2 || StaticInfo.Profile.isGudie3) {
                return;
            }
        }

        if (StaticInfo.IsGamePause || StaticInfo.CurrentTime < 3 || uiData.curEvaluateFrame != null) {
            return;
        }

        curTimeScale = Time.timeScale;
        Time.timeScale = 0;

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// Resumes normal time after the shop closes.
    /// </summary>
    void EZGameShopReturn() {
        Time.timeScale = 1;

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    void EZGameShopBtn1() {
        clickNum = 1;
        isBuySucceed = true;

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    void EZGameShopBtn2() {
        clickNum = 2;
        isBuySucceed = true;

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    void EZGameShopBtn3() {
        // The third item is refused when the profile's isOpenMagnet is already set.
        if (StaticInfo.Profile != null && StaticInfo.Profile.isOpenMagnet) {
            return;
        }

        clickNum = 3;
        isBuySucceed = true;

        if (StaticInfo.ScenesMusic != null) {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// sureRevive 1 marks the revive as accepted. The profile is saved before the prompt is
    /// destroyed.
    /// </summary>
    void EZReviveYes() {
        uiData.sureRevive = 1;

        FileOperation.SaveProfile();
        uiData.DestroyRevive();
    }

    /// <summary>
    /// sureRevive 2 marks the revive as declined. DotShowPlayerHp is called and isDotRevive is set
    /// before the prompt is destroyed.
    /// </summary>
    void EZReviveNo() {
        uiData.DotShowPlayerHp();

        uiData.isDotRevive = true;
        uiData.sureRevive = 2;
        uiData.DestroyRevive();
    }

    /// <summary>
    /// Does the same as a tap in ClickUp, but without the screen-corner checks and without
    /// resetting fTime.
    /// </summary>
    void EZPlayerJump() {
        if (isGlide == true) {
            return;
        }

        // In Slow, presses 1 to 4 only count: they reach the jump test, which rejects Slow, so
        // they clear Speed. Press 5 calls CarVReturn, sets the state to Walk and returns without
        // jumping. The count still rises while paused.
        if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow) {
            clickdown++;
            if (StaticInfo.IsGamePause) {
                return;
            }
            if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow && clickdown == 5)
            {
                StaticInfo.Player.GetComponent<CarControl>().CarVReturn();                //速度调整为正常状态
                clickdown = 0;
                StaticInfo.Player.GetComponent<CarControl>().CarState = CarControl.Player_Car.Walk;
                return;
            }
        }

        if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Fly)
            return;

        // A jump needs Speed false, a state other than Slow, Fly, Hurt or Death, and no pause;
        // otherwise this press only clears Speed.
        if ((Speed == false) && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Slow && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Fly
            && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Hurt && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Death
            && !StaticInfo.IsGamePause)         //Jump
        {
            StaticInfo.Player.GetComponent<CarControl>().btn_Jump();
        } else {
            Speed = false;
        }
    }

    /// <summary>
    /// Touch
    /// </summary>
    public void TouchEvent() {
        // Touches are read only on Android and only when exactly one finger is down, so the loop
        // body runs once, with GetTouch(0) as that finger.
        if (Application.platform == RuntimePlatform.Android) {
            foreach (Touch touch in Input.touches) {
                if (Input.touchCount == 1) {
                    // Began records the start position used by the 30-pixel drag threshold.
                    if (Input.GetTouch(0).phase == TouchPhase.Began)                    //手指触碰
                    {
                        ClickDown(touch.position);
                        lastPos = touch.position;
                    }
                    // Ended first tries a tap, then closes any drag. ClickUp returns early while
                    // isGlide is set, so ending a live drag never also jumps.
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)        
				    {
                        ClickUp(touch.position);
					    ClickDragEnd(touch.position);
				    }

                    // Moves within 30 pixels of the start are ignored, so a slight wobble during a
                    // tap is not treated as a drag.
                    if (Input.GetTouch(0).phase == TouchPhase.Moved && Mathf.Abs(Vector3.Distance(lastPos, touch.position)) > 30) {
					    if (!isGlide) {
                            ClickDragBegin(touch.position);
					    }
                        ClickDragMove(touch.position);
				    }
                }
            }
        }
    }

    /// <summary>
    /// Each new touch clears the boost flag.
    /// </summary>
    private void ClickDown(Vector3 t) {
        isSpeedUp = false;
    }


    private void ClickUp(Vector3 t) {
        if (isGlide == true) {
		    return;
        }

        // Slow-state counting happens before the corner checks, so taps in the excluded corners
        // still count toward the fifth press.
        if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow) {
            clickdown++;
            if (StaticInfo.IsGamePause) {
                return;
            }
            if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow && clickdown == 5)
            {
                StaticInfo.Player.GetComponent<CarControl>().CarVReturn();                //速度调整为正常状态
                clickdown = 0;
                StaticInfo.Player.GetComponent<CarControl>().CarState = CarControl.Player_Car.Walk;
                return;
            }
        }

        // Taps in three corners never jump: the right 10% by the bottom 30%, the right 10% by the
        // top 15%, and the left 20% by the top 15%. Touch y counts from the bottom, so on a
        // 1280x720 screen a tap at (1200, 100) falls in the first zone.
        if ((t.x > Screen.width*0.9) && (t.y < Screen.height * 0.3))
        {
            return;
        }

        if ((t.x > Screen.width * 0.9) && (t.y > Screen.height * 0.85))
        {
            return;
        }

        if ((t.x < Screen.width * 0.2) && (t.y > Screen.height * 0.85))
        {
            return;
        }

        if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Fly)
            return;

        if ((Speed == false) && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Slow && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Fly
            && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Hurt && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Death
            && !StaticInfo.IsGamePause)         //Jump
        {
            StaticInfo.Player.GetComponent<CarControl>().btn_Jump();
        } else {
            Speed = false;
        }
        // Clears the drag timer after a tap that reached the jump test.
        fTime = 0f;
    }

    /// <summary>
    /// Acts only on a drag in progress. For a qualifying swipe while the car is Walk or Speed, it
    /// boosts when UIBar_Value1 is at least 1, clearing N2oAdd and Speed and setting isSpeedUp. In
    /// other states it only clears Speed. All drag state is reset afterward.
    /// </summary>
    private void ClickDragEnd(Vector3 t) {
		if(true == isGlide){
            if (isThruster == true) {
				if(StaticInfo.Player.GetComponent<CarControl>().CarState==CarControl.Player_Car.Walk || StaticInfo.Player.GetComponent<CarControl>().CarState==CarControl.Player_Car.Speed){
                    if (uibar.UIBar_Value1.Value >= 1) {
						uibar.N2oAdd=false;
                        StaticInfo.Player.GetComponent<CarControl>().speedUP();
						isSpeedUp = true;
                        Speed = false;
                    }
                }else{
					Speed = false;
                }
                
            }
			isThruster = false;
            fTime = 0f;
            isGlide = false;
		}
	}
	

   private void ClickDragBegin(Vector3 t) {
		isGlide = true;
        lastFingerPos = t;
    }

    /// <summary>
    /// Each move adds deltaTime and first clears isThruster, so only the latest move decides the
    /// swipe. For example, a drag from x=100 to x=160 within 0.3 s sets it (60 &gt; 50). Past 0.5 s
    /// the drag is dropped: a later move more than 30 pixels from the touch start begins a new
    /// drag, and lifting the finger can count as a tap.
    /// </summary>
    private void ClickDragMove(Vector3 t) {
        if (isGlide == true) {
            isThruster = false;

            fTime += Time.deltaTime;

            if (fTime <= 0.5f) {
                if (t.x - lastFingerPos.x > 50) {
                    
                    isThruster = true;
                    
                }
            } else {
                fTime = 0;

                isGlide = false;
                isThruster = false;
            }
        }
    }

    /// <summary>
    /// Does nothing while gamePanel is inactive or while a dialog already exists. It instantiates
    /// the dialog, removes its Animation component, parents it under uiParent, wires Yes and No,
    /// and freezes time.
    /// </summary>
    public void CreateExitGame() {
        if (gamePanel.active == false) {
            return;
        }
        if (curExitGame == null) {
            curExitGame = (GameObject)Instantiate(exitGame);
            curExitGame.transform.position = uiParent.transform.position + new Vector3(0, 0, -5);
            Destroy(curExitGame.animation);

            curExitGame.transform.position = uiParent.transform.position + new Vector3(0, 0, 0);
            curExitGame.transform.parent = uiParent.transform;
            UIButton btYes = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
            // The buttons call the handlers by method-name string, so renaming EZExitYes or
            // EZExitNo breaks them.
            btYes.scriptWithMethodToInvoke = this;
            btYes.methodToInvoke = "EZExitYes";

            UIButton btNo = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
            btNo.scriptWithMethodToInvoke = this;
            btNo.methodToInvoke = "EZExitNo";

            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Does nothing when no dialog is open.
    /// </summary>
    public void DestroyExitGame() {
        if (curExitGame != null) {
            Destroy(curExitGame);
            curExitGame = null;
        }
    }

    /// <summary>
    /// Loads the Cover scene directly, without the loading prefab, after restoring time.
    /// </summary>
    public void EZExitYes() {
        Time.timeScale = 1;
        UISkip.curScene = (int)UISkip.UIScene.Cover;
        Application.LoadLevel("Cover");
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Closes the dialog and resumes normal time.
    /// </summary>
    public void EZExitNo() {
        DestroyExitGame();
        Time.timeScale = 1;
    }
}
