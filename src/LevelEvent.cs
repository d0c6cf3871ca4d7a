/*
 * Runs the level-select screen: it keeps one music object alive across scenes, turns a chosen card
 * index into level settings in static state, and swaps the screen prefab when another menu is
 * picked. InGameSetValue writes the settings and raises init.isInGame. Once that flag is set,
 * EZReturn, EZInGameGo and the menu-swap methods return at once, as does touch handling in
 * LevelGlide. Every menu swap goes through LeavePrefabs: destroy its current prefab, instantiate
 * the next one, record it and pass it to UIFixer.
 */
using UnityEngine;

public class LevelEvent : MonoBehaviour {
	public GameObject exitGame;
	private GameObject curExitGame;
	public GameObject acObj;
	public AudioControlUI ac;
	public GameObject btnGo;
	public SelectLevelInit init;

	// Use this for initialization
	void Start () {
		// The audio object may survive from an earlier scene, so it is created from Resources only
		// when no object of this name exists; naming it lets this Find locate it next time.
		acObj = GameObject.Find("AudioControlUI");
		if(acObj == null)
		{
			acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name = "AudioControlUI";
			acObj.transform.position = new Vector3(0, 0, -10);
			// Keeps the music across scene loads; EZExitYes destroys it when leaving for the Cover
			// scene.
			DontDestroyOnLoad(acObj);
		}
		ac = acObj.GetComponent<AudioControlUI>();
		ac.Init("BMG2");
		ac.Play("BMG2");
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			EZReturn();
		}
	}
	
	/// <summary>
	/// Each EZFrameN picks zero-based level N-1 and plays the Eff1 click sound.
	/// </summary>
	private void EZFrame1() 
	{
		InGameSetValue(0);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame2()
	{
		InGameSetValue(1);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame3()
	{
		InGameSetValue(2);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame4()
	{
		InGameSetValue(3);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame5()
	{
		InGameSetValue(4);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame6()
	{
		InGameSetValue(5);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame7()
	{
		InGameSetValue(6);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame8()
	{
		InGameSetValue(7);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame9()
	{
		InGameSetValue(8);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame10()
	{
		InGameSetValue(9);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame11()
	{
		InGameSetValue(10);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame12()
	{
		InGameSetValue(11);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame13()
	{
		InGameSetValue(12);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame14()
	{
		InGameSetValue(13);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame15()
	{
		InGameSetValue(14);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZFrame16()
	{
		InGameSetValue(15);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	/// <summary>
	/// Writes settings only when levelLock is false for the current map and this level; otherwise
	/// nothing changes, isInGame included. On map 0, levels 0 and 1 get fixed indices 97 and 98
	/// with their own scene and story flags, and other levels use their own index. Map 1 adds 16
	/// and map 2 adds 32, so level 3 on map 2 gives 35. A mapTypeId outside 0 to 2 sets levelId and
	/// lastScene but leaves isInGame false.
	/// </summary>
	public void InGameSetValue(int level)
	{
		if(!SelectLevelInit.levelLock[SelectMapInit.mapTypeId, level])
		{
			SelectLevelInit.levelId = level;
			if(SelectMapInit.mapTypeId == 0)
			{
				if(SelectLevelInit.levelId == 0)
				{
					SelectPlayerInit.curPlayerCar = 0;
					StaticInfo.SelectSC = "SC3";
					StaticInfo.SelectedLevelIndex = 97;
					StaticInfo.isGuideStory1 = true;
				}
				else if(SelectLevelInit.levelId == 1)
				{
					SelectPlayerInit.curPlayerCar = 0;
					StaticInfo.SelectSC = "SC2";
					StaticInfo.SelectedLevelIndex = 98;
					StaticInfo.isGuideStory2 = true;
				}
				else
				{
					StaticInfo.SelectSC = "SC1";
					StaticInfo.SelectedLevelIndex = level;
				}
				init.isInGame = true;
			}
			else if(SelectMapInit.mapTypeId == 1)
			{
				StaticInfo.SelectedLevelIndex = level + 16;
				init.isInGame = true;
			}
			else if(SelectMapInit.mapTypeId == 2)
			{
				StaticInfo.SelectedLevelIndex = level + 32;
				init.isInGame = true;
			}
			UISkip.lastScene = "SelectLevel";
		}
	}
	
	private void EZGuideTip()
	{
		init.DestroyGuideTip();
	}
	
	/// <summary>
	/// Returns to the map-select prefab unless a level start is under way.
	/// </summary>
	private void EZReturn()
	{
		if(init.isInGame)
		{
			return;
		}
		LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject go = (GameObject)Instantiate(lp.selectMapPrefabs);
		go.name = "SelectMapPrefabs";
		lp.curPrefabs = go;
		lp.UIFixer(go);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	public void EZInGameGo()
	{	
		if(init.isInGame)
		{
			return;
		}
		// This may already set isInGame and the static level values before the special case below.
		InGameSetValue(init.curFrameId);
		// Card 8 while level 7 is open shows a coming-soon panel and clears isInGame again so the
		// screen stays usable. levelId and the StaticInfo values stay as InGameSetValue set them.
		if(init.curFrameId == 8 && !SelectLevelInit.levelLock[SelectMapInit.mapTypeId, 7])
		{
			init.CreateComingsoon();
			init.isInGame = false;
			return;
		}
		// The Go animation plays only for an unlocked level; a locked card just gets the click
		// sound.
		if(!SelectLevelInit.levelLock[SelectMapInit.mapTypeId, init.curFrameId])
		{
			btnGo.animation.Play("LevelBtnGo");
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	private void EZSelectPlayer()
	{
		// A null Profile lets the menu open; only a loaded profile with isBuyGame false blocks it.
		// EZStrengthen, EZShop and EZRMB use the same checks.
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
		{
			return;
		}
		if(init.isInGame)
		{
			return;
		}
		UISkip.lastScene = "SelectLevel";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		// The old prefab is destroyed before the new one is stored, so curPrefabs ends up pointing
		// at the screen just created.
		Destroy(lp.curPrefabs);
		GameObject go = (GameObject)Instantiate(lp.selectPlayerPrefabs);
		go.name = "SelectPlayerPrefabs";
		lp.curPrefabs = go;
		lp.UIFixer(go);
	}
	
	private void EZStrengthen()
	{
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
		{
			return;
		}
		if(init.isInGame)
		{
			return;
		}
		UISkip.lastScene = "SelectLevel";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject go = (GameObject)Instantiate(lp.strengthenPrefabs);
		go.name = "StrengthenPrefabs";
		lp.curPrefabs = go;
		lp.UIFixer(go);		
	}
	
	private void EZShop()
	{
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
		{
			return;
		}
		if(init.isInGame)
		{
			return;
		}
		UISkip.lastScene = "SelectLevel";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject go = (GameObject)Instantiate(lp.shopPrefabs);
		go.name = "ShopPrefabs";
		lp.curPrefabs = go;
		lp.UIFixer(go);
	}
	
	private void EZRMB()
	{
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
		{
			return;
		}
		if(init.isInGame)
		{
			return;
		}
		UISkip.lastScene = "SelectLevel";
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject go = (GameObject)Instantiate(lp.RMBPrefabs);
		go.name = "RMBPrefabs";
		lp.curPrefabs = go;
		lp.UIFixer(go);
	}
	
	public void CreateExitGame()
	{
		// Calls made while the dialog exists do nothing, so at most one is open. Its buttons are
		// wired by method name to EZExitYes and EZExitNo on this component.
		if(curExitGame == null)
		{
			curExitGame = (GameObject)Instantiate(exitGame);
			UIButton ub = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
			ub.scriptWithMethodToInvoke = this;
			ub.methodToInvoke = "EZExitYes";
			
			UIButton ub2 = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
			ub2.scriptWithMethodToInvoke = this;
			ub2.methodToInvoke = "EZExitNo";
		}
	}
	
	public void DestroyExitGame()
	{
		if(curExitGame != null)
		{
			Destroy(curExitGame);
			// Clearing the field lets CreateExitGame build a new dialog next time.
			curExitGame = null;
		}
	}
	
	public void EZExitYes()
	{
		UISkip.curScene = (int)UISkip.UIScene.Cover;
		Application.LoadLevel("Cover");
		// The music object was marked DontDestroyOnLoad, so without this it would carry into the
		// Cover scene.
		Destroy(acObj);
	}
	public void EZExitNo()
	{
		DestroyExitGame();
	}
}
