/*
 * Handles the buttons of the end screen and the guide tips shown on it, mostly by sending the
 * player to another scene. Most handlers set LoadingInit.loadType and UISkip.curScene, disable
 * init.endCamera and then spawn the LoadingPrefabs object, so those static values are in place
 * before the prefab exists. The isBtnEffective flag gates the main buttons: Button() toggles it
 * around an end-loading overlay, and EndGuide clears it while its finger is shown after a win.
 * Update also opens a single quit dialog on the Android back key.
 */
using UnityEngine;

public class EndEvent : MonoBehaviour {
	public EndInit init;
	public EndGuide eGuide;
	/// <summary>
	/// Gates the main navigation buttons. Button("lock") and EndGuide clear it; Button("unlock")
	/// and EZRewardTip set it again.
	/// </summary>
	public bool isBtnEffective;
	
	public GameObject exitGame;
	/// <summary>
	/// The open quit dialog, or null. CreateExitGame checks it, so that method never makes a second
	/// dialog while one is open.
	/// </summary>
	private GameObject curExitGame;
	
	void Start () {
	}

	void Update () {
		// A second back press while the dialog is open does nothing.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			CreateExitGame();
		}
		// The A key asks init for a repeat reward on any platform, not only on Android.
		if(Input.GetKeyDown(KeyCode.A)) {
			init.CreateRepeatReward(this);
		}
	}
	
	/// <summary>
	/// Goes to the cover scene in SelectMapModel and to level selection otherwise. In the second
	/// case, a won run first calls NextLevelValuo.
	/// </summary>
	void EZSelectLevel() {
		if(!isBtnEffective)
			return;
		
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		if(CoverEvent.modelType == ModelType.SelectMapModel) {
			LoadingInit.loadType = 3;
			UISkip.curScene =	(int)UISkip.UIScene.Cover;
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			// Every handler places the loading object at x = 1000 and gives it a fixed name in
			// place of the "(Clone)" suffix that Instantiate adds.
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		} else {
			if(init.isWin)
				init.NextLevelValuo();
			LoadingInit.loadType = 3;
			UISkip.curScene =	(int)UISkip.UIScene.SelectLevel;
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		}

		// Time scale goes back to 1 before leaving, so the next scene does not inherit a paused or
		// slowed clock.
		Time.timeScale	 =	1.0f;
		System.GC.Collect();
	}
	
	/// <summary>
	/// Goes to the car garage in both modes; the branches differ only in calling NextLevelValuo
	/// after a win. A profile that exists but has not bought the game gets no response, while a
	/// null profile is let through.
	/// </summary>
	void EZCarGarage() {
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
			return;
		
		if(!isBtnEffective)
			return;
		
		// Both branches below overwrite this 0 with 3.
		LoadingInit.loadType = 0;
		
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		if(CoverEvent.modelType == ModelType.SelectMapModel) {
			LoadingInit.loadType = 3;
			UISkip.curScene = (int)UISkip.UIScene.CarGarage;
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		} else {
			if(init.isWin)
				init.NextLevelValuo();
			LoadingInit.loadType = 3;
			UISkip.curScene = (int)UISkip.UIScene.CarGarage;
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		}

		Time.timeScale = 1.0f;
		System.GC.Collect();
	}
	
	/// <summary>
	/// Restarts with loadType 0 and leaves UISkip.curScene untouched, so the load target is
	/// whatever curScene already holds.
	/// </summary>
	void EZRestart() {
		if(!isBtnEffective)
			return;
		
		LoadingInit.loadType = 0;
		
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		init.endCamera.SetActiveRecursively(false);
		GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		obj.transform.position = new Vector3(1000, 0, 0);
		obj.name = "LoadingPrefabs";

		Time.timeScale	 =	1.0f;
		System.GC.Collect();
	}
	
	/// <summary>
	/// With the guide finger present, this first sets isGuideBuyJump and starts loading the RMB
	/// scene. It then still runs the garage navigation if isBtnEffective holds. After a win,
	/// EndGuide keeps that flag false every frame while the finger exists, so in that state the
	/// method stops after the first block.
	/// </summary>
	private void EZRMB() {
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
			return;
		
		if(eGuide.GetCurFinger() != null) {
			StaticInfo.isGuideBuyJump = true;
			LoadingInit.loadType = 3;
			UISkip.curScene = (int)UISkip.UIScene.RMB;
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		}
		
		if(!isBtnEffective)
			return;
		
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		if(CoverEvent.modelType == ModelType.SelectMapModel) {
			LoadingInit.loadType = 3;
			UISkip.curScene =	(int)UISkip.UIScene.CarGarage;
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		} else {
			if(init.isWin)
				init.NextLevelValuo();
			LoadingInit.loadType = 3;
			UISkip.curScene =	(int)UISkip.UIScene.CarGarage;
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		}

		Time.timeScale = 1.0f;
		System.GC.Collect();
	}
		
	private void EZNext() {
		if(!isBtnEffective)
			return;
		
		// This 0 survives only in the NextLevel branches that do not set 3, namely the reload
		// after a loss and the normal start of the next level.
		LoadingInit.loadType = 0;
		
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);

		NextLevel();
	}
	
	/// <summary>
	/// Picks one of four outcomes. SelectMapModel goes to Ranking, and a loss reloads with the
	/// current curScene. A win runs NextLevelValuo first, then returns to level selection when
	/// isEnoughStarOpenLevel is false, or shows guide tip 4 on this screen when isTempLockNextTip
	/// is set, or otherwise loads normally.
	/// </summary>
	void NextLevel() {
		if(CoverEvent.modelType == ModelType.SelectMapModel) {
			LoadingInit.loadType = 3;
			UISkip.curScene =	(int)UISkip.UIScene.Ranking;
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		} else if(!init.isWin) {
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		} else {
			init.NextLevelValuo();

			if(!init.isEnoughStarOpenLevel) {
				#region	jiazistart
				LoadingInit.loadType = 3;
				UISkip.curScene =	(int)UISkip.UIScene.SelectLevel;
				init.endCamera.SetActiveRecursively(false);
				GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
				obj.transform.position = new Vector3(1000, 0, 0);
				obj.name = "LoadingPrefabs";
				#endregion
			} else if(init.isTempLockNextTip) {
				// No scene change happens on this path, yet the time-scale reset and the
				// collection below still run.
				init.CreateGuideTip(4);
			} else {
				#region	normalStart
				init.endCamera.SetActiveRecursively(false);
				GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
				obj.transform.position = new Vector3(1000, 0, 0);
				obj.name = "LoadingPrefabs";
				#endregion
			}
		}

		Time.timeScale = 1.0f;
		System.GC.Collect();
	}
	
	/// <summary>
	/// Closes the reward tip, opens the guide level and re-enables the main buttons.
	/// </summary>
	private void EZRewardTip() {
		init.CreateGuideLevel();
		init.DestroyEndRewardTip();
		isBtnEffective = true;
	}
	
	private void EZGuideRewardTip(){
		init.DestroyEndRewardTip();
		init.CreateGuideTip(1);
	}
	
	private void EZGuideJFDRewardTip(){
		init.DestroyEndRewardTip();
		init.CreateGuideJFDRewardTip2();
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
	}
	
	private void EZGuideJFDBuyYes(){
	}
	
	private void EZGuideJFDBuyNo(){
	}
	
	/// <summary>
	/// Guide tip handlers ignore isBtnEffective and leave the time scale unchanged, unlike the main
	/// buttons; tip 1 leads to Strengthen.
	/// </summary>
	private void EZGuideTip1() {
		LoadingInit.loadType = 3;
		UISkip.curScene = (int)UISkip.UIScene.Strengthen;
		init.endCamera.SetActiveRecursively(false);
		GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		obj.transform.position = new Vector3(1000, 0, 0);
		obj.name = "LoadingPrefabs";

		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}

	private void EZGuideTip3() {
		// The static reward-guide flag is set before returning to the cover scene.
		StaticInfo.isGuideReward = true;
		
		LoadingInit.loadType = 3;
		UISkip.curScene = (int)UISkip.UIScene.Cover;
		init.endCamera.SetActiveRecursively(false);
		GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		obj.transform.position = new Vector3(1000, 0, 0);
		obj.name = "LoadingPrefabs";
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	private void EZGuideTip4() {
		// The tip object is looked up by name; if it is absent, only the click sound plays.
		GameObject obj = GameObject.Find("EndGuideTip");
		if(obj != null) {
			Destroy(obj);
			obj = null;
		}
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
	}
	
	private void EZGuideTip5() {
		// Tips 5 and 6 set a static guide flag, save the profile and record SelectLevel as
		// lastScene before loading Strengthen or Shop.
		StaticInfo.isGuideUpgrade = true;
		FileOperation.SaveProfile();
		UISkip.lastScene = "SelectLevel";
		
		LoadingInit.loadType = 3;
		UISkip.curScene =	(int)UISkip.UIScene.Strengthen;
		init.endCamera.SetActiveRecursively(false);
		GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		obj.transform.position = new Vector3(1000, 0, 0);
		obj.name = "LoadingPrefabs";
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}

	private void EZGuideTip6() {
		StaticInfo.isGuideBuyFly = true;
		
		FileOperation.SaveProfile();
		UISkip.lastScene = "SelectLevel";
		
		LoadingInit.loadType = 3;
		UISkip.curScene =	(int)UISkip.UIScene.Shop;
		init.endCamera.SetActiveRecursively(false);
		GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		obj.transform.position = new Vector3(1000, 0, 0);
		obj.name = "LoadingPrefabs";
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	private void EZGuideTip7() {
		// The profile copy of the flag is cleared and saved, and the static flag is set for the
		// RMB scene. StaticInfo.Profile must be non-null here because it is dereferenced without a
		// check.
		StaticInfo.Profile.isGuideBuyRocket = false;
		FileOperation.SaveProfile();
		
		StaticInfo.isGuideBuyRocket = true;
		UISkip.lastScene = "SelectLevel";
		
		LoadingInit.loadType = 3;
		UISkip.curScene = (int)UISkip.UIScene.RMB;
		init.endCamera.SetActiveRecursively(false);
		GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		obj.transform.position = new Vector3(1000, 0, 0);
		obj.name = "LoadingPrefabs";
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}

	private void EZGuideTip8() {
		// Same pattern as tip 7 for the money flag, plus RMBInit.typeOrder set to 1 before RMB
		// loads.
		StaticInfo.Profile.isGuideBuyMoney = false;
		FileOperation.SaveProfile();
		
		StaticInfo.isGuideBuyMoney = true;
		RMBInit.typeOrder = 1;
		UISkip.lastScene = "SelectLevel";
		
		LoadingInit.loadType = 3;
		UISkip.curScene = (int)UISkip.UIScene.RMB;
		init.endCamera.SetActiveRecursively(false);
		GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		obj.transform.position = new Vector3(1000, 0, 0);
		obj.name = "LoadingPrefabs";
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	private void EZGuideTip9() {
		// Mirrors the first block of EZRMB: it leaves for RMB only with the finger present, while
		// lastScene, the sound and the collection happen either way.
		if(eGuide.GetCurFinger() != null) {
			StaticInfo.isGuideBuyJump = true;
			
			LoadingInit.loadType = 3;
			UISkip.curScene = (int)UISkip.UIScene.RMB;
			init.endCamera.SetActiveRecursively(false);
			GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			obj.transform.position = new Vector3(1000, 0, 0);
			obj.name = "LoadingPrefabs";
		}
		UISkip.lastScene = "SelectLevel";
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	/// <summary>
	/// Loads the Reward scene with isGuideReward set and, unlike the other tips, plays no click
	/// sound.
	/// </summary>
	private void EZGuideTip10() {
		StaticInfo.isGuideReward = true;
		
		LoadingInit.loadType = 3;
		UISkip.curScene = (int)UISkip.UIScene.Reward;
		init.endCamera.SetActiveRecursively(false);
		GameObject obj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		obj.transform.position = new Vector3(1000, 0, 0);
		obj.name = "LoadingPrefabs";
		System.GC.Collect();
	}
	
	/// <summary>
	/// Binds the ExitYes and ExitNo buttons to EZExitYes and EZExitNo by method name string, so
	/// renaming those methods breaks the dialog.
	/// </summary>
	public void CreateExitGame() {
		if(curExitGame == null) {
			curExitGame = (GameObject)Instantiate(exitGame);
			UIButton yesButton = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
			yesButton.scriptWithMethodToInvoke = this;
			yesButton.methodToInvoke = "EZExitYes";
			UIButton noButton = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
			noButton.scriptWithMethodToInvoke = this;
			noButton.methodToInvoke = "EZExitNo";
		}
	}
	
	public void DestroyExitGame() {
		if(curExitGame != null) {
			Destroy(curExitGame);
			curExitGame = null;
		}
	}
	
	public void EZExitYes() {
		Application.Quit();
	}
	
	public void EZExitNo() {
		DestroyExitGame();
	}

	/// <summary>
	/// After the isBtnEffective check, saves a screenshot and hands its path under
	/// persistentDataPath to a static object fetched from an Android Java class.
	/// </summary>
	private void EZWeiBo() {
		if(!isBtnEffective)
			return;

		Debug.Log("WeiBo");
		Application.CaptureScreenshot("Screenshot.png");

		AndroidJavaClass jc = new AndroidJavaClass("com.weibo.android.CallWeibo");
		
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("cwb");
		jo.Call("callWeiboing", Application.persistentDataPath + "/Screenshot.png");
	}
	
	/// <summary>
	/// Any string other than "success" is ignored. On success, the profile gains 500 coins, the
	/// money text is refreshed, the loading overlay is removed and the share button is hidden.
	/// </summary>
	public void Weibo(string str) {
		if(str.Equals("success")){
			StaticInfo.Profile.Coins += 500;
			init.UpdateMoneyFont();
			init.DestroyEndLoading();
			init.weiBoBtn.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// "lock" shows the end loading overlay and disables the buttons, while "unlock" removes it and
	/// enables them; any other string changes nothing.
	/// </summary>
	public void Button(string str) {
		if(str.Equals("lock")) {
			init.CreateEndLoading();
			isBtnEffective = false;
			Debug.Log("锁死");
		}
		
		if(str.Equals("unlock")) {
			init.DestroyEndLoading();
			isBtnEffective = true;
			Debug.Log("解锁");
		}
	}
}
