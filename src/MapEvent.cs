/*
 * Handles the map-selection screen's buttons and its persistent audio. Start reuses or creates the
 * AudioControlUI object, which is kept across scene loads, and starts the BMG2 track. Each EZTheme
 * handler is wired by SelectMapInit to a list item and records the theme in the static
 * SelectMapInit.mapTypeId and in StaticInfo.SelectSC. Tapping the theme that is already selected
 * calls EZSure, which moves on to the next screen. Every screen swap goes through LeavePrefabs the
 * same way: destroy curPrefabs, instantiate the new prefab, name it, store it, and pass it to
 * UIFixer.
 */
using UnityEngine;

public class MapEvent : MonoBehaviour {

	private GameObject acObj;
	public AudioControlUI ac;
	public SelectMapInit init;

	public GameObject exitGame;
	private GameObject curExitGame;

	void Start(){
		acObj = GameObject.Find("AudioControlUI");
		if(acObj == null){
			// Created only when no earlier scene left one behind; DontDestroyOnLoad keeps this
			// single instance alive across scenes.
			acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name = "AudioControlUI";
			acObj.transform.position = new Vector3(0f,0f,-10f);
			DontDestroyOnLoad(acObj);
		}
		ac = acObj.GetComponent<AudioControlUI>();
		ac.Init("BMG2");
		ac.Play("BMG2");
	}

	void Update(){
		// Escape is the Android back key and does the same as the return button.
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Escape)){
				EZReturn();
			}
		}
	}

	void EZTheme1(){
		// EZSure runs before mapTypeId changes, so the first tap only selects a theme and a second
		// tap on the same theme confirms it.
		if(SelectMapInit.mapTypeId == 0){
			EZSure();
		}
		// Themes 1 to 3 set level indices 100 to 102, while themes 4 to 8 do not call
		// InEndlessModel.
		InEndlessModel(100);
		SelectMapInit.mapTypeId = 0;
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
		UISkip.lastScene = "SelectMap";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	void EZTheme2(){
		if(SelectMapInit.mapTypeId == 1){
			EZSure();
		}
		InEndlessModel(101);
		SelectMapInit.mapTypeId = 1;
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
		UISkip.lastScene = "SelectMap";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	void EZTheme3(){
		if(SelectMapInit.mapTypeId == 2){
			EZSure();
		}
		InEndlessModel(102);
		SelectMapInit.mapTypeId = 2;
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
		UISkip.lastScene = "SelectMap";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZTheme4(){
		if(SelectMapInit.mapTypeId == 3){
			EZSure();
		}
		SelectMapInit.mapTypeId = 3;
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
		UISkip.lastScene = "SelectMap";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZTheme5(){
		if(SelectMapInit.mapTypeId == 4){
			EZSure();
		}
		SelectMapInit.mapTypeId = 4;
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
		UISkip.lastScene = "SelectMap";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZTheme6(){
		if(SelectMapInit.mapTypeId == 5){
			EZSure();
		}
		SelectMapInit.mapTypeId = 5;
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
		UISkip.lastScene = "SelectMap";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZTheme7(){
		if(SelectMapInit.mapTypeId == 6){
			EZSure();
		}
		SelectMapInit.mapTypeId = 6;
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
		UISkip.lastScene = "SelectMap";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZTheme8(){
		if(SelectMapInit.mapTypeId == 7){
			EZSure();
		}
		SelectMapInit.mapTypeId = 7;
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
		UISkip.lastScene = "SelectMap";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	/// <summary>
	/// Acts only in SelectMapModel mode; in other modes SelectedLevelIndex keeps its value.
	/// </summary>
	void InEndlessModel(int id){
		if(CoverEvent.modelType == ModelType.SelectMapModel){
			StaticInfo.SelectedLevelIndex = id;
		}
	}

	void EZSure(){
		// A locked theme only plays the click sound. Otherwise SelectMapModel goes on to player
		// selection and other modes go on to level selection.
		if(!SelectMapInit.isLock[SelectMapInit.mapTypeId]){
			if(CoverEvent.modelType == ModelType.SelectMapModel){
				LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();//获取LeavePrefabs

				Destroy(leavePrefabs.curPrefabs);

				GameObject tempPrefabs = (GameObject)Instantiate(leavePrefabs.selectPlayerPrefabs);
				tempPrefabs.name = "SelectPlayerPrefabs";
				leavePrefabs.curPrefabs = tempPrefabs;

				leavePrefabs.UIFixer(tempPrefabs);
			}else{
				LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();//获取LeavePrefabs

				Destroy(leavePrefabs.curPrefabs);

				GameObject tempPrefabs = (GameObject)Instantiate(leavePrefabs.selectLevelPrefabs);
				tempPrefabs.name = "SelectLevelPrefabs";
				leavePrefabs.curPrefabs = tempPrefabs;
				
				leavePrefabs.UIFixer(tempPrefabs);
			}
			UISkip.lastScene = "SelectMap";
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	/// <summary>
	/// Goes back to the cover screen; all audio is stopped right after the click sound starts.
	/// </summary>
	void EZReturn(){
		LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();//获取LeavePrefabs
		
		Destroy(leavePrefabs.curPrefabs);
		
		GameObject tempPrefabs = (GameObject)Instantiate(leavePrefabs.coverPrefabs);
		tempPrefabs.name = "CoverPrefabs";
		leavePrefabs.curPrefabs = tempPrefabs;
		
		leavePrefabs.UIFixer(tempPrefabs);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		ac.StopAll();
	}
	
	void EZRanking(){
		LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();//获取LeavePrefabs
		
		Destroy(leavePrefabs.curPrefabs);
		
		GameObject tempPrefabs = (GameObject)Instantiate(leavePrefabs.rankingPrefabs);
		tempPrefabs.name = "RankingPrefabs";
		leavePrefabs.curPrefabs = tempPrefabs;
		
		leavePrefabs.UIFixer(tempPrefabs);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	/// <summary>
	/// At most one exit dialog exists. Its Yes and No buttons are wired by method name to EZExitYes
	/// and EZExitNo on this component.
	/// </summary>
	public void CreateExitGame(){
		if(curExitGame == null){
			curExitGame = (GameObject)Instantiate(exitGame);
			UIButton exitYesBtn = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
			exitYesBtn.scriptWithMethodToInvoke = this;
			exitYesBtn.methodToInvoke = "EZExitYes";
			UIButton exitNoBtn = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
			exitNoBtn.scriptWithMethodToInvoke = this;
			exitNoBtn.methodToInvoke = "EZExitNo";
		}
	}

	/// <summary>
	/// Clears the reference so that CreateExitGame can build a new dialog later.
	/// </summary>
	public void DestroyExitGame(){
		if(curExitGame != null){
			Destroy(curExitGame);
			curExitGame = null;
		}
	}

	/// <summary>
	/// Loads the Cover scene and destroys the persistent audio object, so the next MapEvent.Start
	/// creates a new one.
	/// </summary>
	public void EZExitYes(){
		UISkip.curScene = (int)UISkip.UIScene.Cover;
		Application.LoadLevel("Cover");
		Destroy(acObj);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	public void EZExitNo(){
		DestroyExitGame();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

}
