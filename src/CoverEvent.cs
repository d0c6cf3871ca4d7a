/*
 * Drives the title screen. Each frame, Update moves an intro chain forward: the logo, then the
 * buttons sliding in, then the guide tips and background music. It also pulses the play button.
 * Once a menu button's exit animation has finished, it swaps the current screen prefab for the one
 * chosen by modelType. Button handlers are wired by method name through UIButton; they only set
 * isPlayBtnOut and modelType, so the actual load happens in a later Update. The static music,
 * sound and effect flags are read from StaticInfo.Profile in Start and saved with
 * FileOperation.SaveProfile when toggled in the settings panel.
 */
using UnityEngine;

public class CoverEvent : MonoBehaviour {
	
	public GameObject parent;
	public GameObject guideTip;
	public AudioClip[] audioClips;
	public GameObject coverLogo1;
	public GameObject coverLogo2;
	public GameObject coverCar;
	public GameObject coverBtn;
	public GameObject coverSetup;
	/// <summary>
	/// The open settings panel, or null. EZSetup builds it only when null, and EZSetupReturn
	/// destroys and clears it.
	/// </summary>
	private GameObject curCoverSetup;
	/// <summary>
	/// Check-mark children of the three settings options, shown with alpha 1 and hidden with alpha
	/// 0 on the same gray. They are set only when the panel is built, so the toggle handlers depend
	/// on EZSetup having run first.
	/// </summary>
	private GameObject curMucisSureObj;
	private GameObject curSoundSureObj;
	private GameObject curEffectSureObj;
	
	/// <summary>
	/// Static, so the values outlive this component. Start overwrites them from the profile when
	/// one exists.
	/// </summary>
	public static bool isPlayMusic;
	public static bool isPlaySound = true;
	public static bool isOpenEffect = true;
	
	public GameObject playButton;
	/// <summary>
	/// Intro chain flags, each set by the previous stage in Update: isPlayLogo, then isPlayBtnIn,
	/// then isBGMPlay. isPlayBtnOut is set by a button handler and consumed on the next frame.
	/// </summary>
	private bool isPlayBtnIn = false;
	/// <summary>
	/// Direction of the play button pulse: true grows, false shrinks.
	/// </summary>
	private bool isPlayButtonSacle = true;
	private float playButtonSacle = 1.0f;
	private bool isPlayBtnOut = false;
	private bool isPlayLogo = false;
	/// <summary>
	/// Screen to load after the exit animation: 0 means none, 1 and ModelType.SelectMapModel load
	/// map selection, and 3 loads the garage. It is static and initialized to 1, so Start must
	/// reset it to 0, or the first Update would load a screen at once.
	/// </summary>
	public static int modelType = 1;
	private bool islogo2SoundPlay = true;
	
	//音效控制器
	private GameObject acObj;
	public AudioControlUI ac;
	private bool isBGMPlay = false;
	/// <summary>
	/// Seconds accumulated since the buttons started coming in. The second logo clip plays once
	/// this passes 0.6.
	/// </summary>
	private float logo2SoundTime = 0.0f;
	/// <summary>
	/// Set in Start when the profile shows the game is not bought; it adds a second guide tip under
	/// the buttons.
	/// </summary>
	private bool isGuideInGame = false;

	public GameObject exitGame;
	private GameObject curExitGame;
				
	void Start () {
		isPlayLogo = true;
		isPlayBtnIn = false;
		isPlayBtnOut = false;
		modelType = 0;
		
		if(StaticInfo.Profile != null)
		{
			if(!StaticInfo.Profile.isBuyGame)
			{
				isGuideInGame = true;	
			}
			isPlayMusic = StaticInfo.Profile.isPlayMusic;
			isPlaySound = StaticInfo.Profile.isPlaySound;
			isOpenEffect = StaticInfo.Profile.isOpenEffect;
		}
				
		// Reuses an AudioControlUI found by name; otherwise it loads one from Resources and names
		// it so later Find calls see it.
		acObj = GameObject.Find("AudioControlUI");
		if(acObj == null)
		{
			acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name = "AudioControlUI";
			acObj.transform.position = new Vector3(0,0,-10);	
		}		
		ac = acObj.GetComponent<AudioControlUI>();
		ac.Init("BMG1");
		// Source 0 starts with no clip and is given clips[0] only after the buttons finish sliding
		// in.
		ac.source[0].clip = null;
	}
	
	void Update () {
		
		//播放改变play图片大小
		if(isPlayButtonSacle)
		{
			// Moves by 0.001 per frame between 1.0 and 1.2. That is 200 frames each way, a
			// 400-frame cycle, so the speed follows the frame rate.
			playButtonSacle += 0.001f;
			if(playButtonSacle >= 1.2f)
			{
				playButtonSacle = 1.2f;
				isPlayButtonSacle = false;	
			}
		}
		else
		{
			playButtonSacle -= 0.001f;
			if(playButtonSacle <= 1.0f)
			{
				playButtonSacle = 1.0f;
				isPlayButtonSacle = true;	
			}
		}
		playButton.transform.localScale = new Vector3(playButtonSacle, playButtonSacle, 1.0f);
		
		//CoverLogo
		if(isPlayLogo)
		{
			// Waits until the CoverCar animation stops, then starts the car move, both logos and
			// the first clip. audioClips must hold at least two clips.
			if(!coverCar.animation.IsPlaying("CoverCar"))
			{
				coverCar.animation.Play("CoverCarMove");
				coverLogo1.animation.Play("CoverLogo1");
				ac.GetSource("Eff2").PlayOneShot(audioClips[0]);
				
				coverLogo2.animation.Play("CoverLogo2");
				
				isPlayLogo = false;
				isPlayBtnIn = true;
			}
		}
		
		//Play选项出场
		if(isPlayBtnIn)
		{
			if(islogo2SoundPlay)
			{
				// At 60 frames per second deltaTime is about 0.0167, so the clip plays on about
				// the 37th frame. islogo2SoundPlay keeps it to one play.
				logo2SoundTime += Time.deltaTime;
				if(logo2SoundTime > 0.6f)
				{
					islogo2SoundPlay = false;
					ac.GetSource("Eff1").PlayOneShot(audioClips[1]);
				}
			}
			// The buttons slide in only after the first logo animation ends, and the music setup
			// waits for that slide to end.
			if(!coverLogo1.animation.IsPlaying("CoverLogo1"))
			{
				coverBtn.animation.Play("CoverBtnIn");
				isPlayBtnIn = false;
				
				isBGMPlay = true;
			}
		}
		
		if(isBGMPlay)
		{
			if(!coverBtn.animation.IsPlaying("CoverBtnIn"))
			{
				if(StaticInfo.isGuideReward)
				{
					// Both tips come from the same prefab. The in-game tip is parented under the
					// UI, and its first child must carry a SpriteText.
					GameObject curGuideTip = (GameObject)Instantiate(guideTip);
					curGuideTip.transform.position = new Vector3(20, 2, 10);
				}
			
				if(isGuideInGame)
				{
					GameObject InGameGuide = (GameObject)Instantiate(guideTip);
					InGameGuide.transform.position = new Vector3(16, -15, 10);	
					InGameGuide.transform.parent = parent.transform;
					InGameGuide.transform.GetChild(0).GetComponent<SpriteText>().Text = "点击进入";
				}
			
				//开启背景音乐循环
				ac.source[0].clip = ac.clips[0];
				
				isBGMPlay = false;
			}
		}
		
		
		//Play按钮退场
		if(isPlayBtnOut)
		{
			// Starts the exit animation once; the load below waits until it is no longer playing.
			coverBtn.animation.Play("CoverBtnOut");
			isPlayBtnOut = false;	
		}
		
		//开启背景音乐循环
		ac.Play("BMG1");
			
		//加载场景
		if(!coverBtn.animation.IsPlaying("CoverBtnOut") && modelType != 0)
		{
			// Each branch stops all audio, destroys the screen prefab held by LeavePrefabs, and
			// instantiates the new one under a fixed name. It then records the new prefab as
			// current and passes it to UIFixer.
			if(modelType == 1)//加载场景选择
			{
				ac.StopAll();
				
				LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
				Destroy(lp.curPrefabs);
				GameObject selectMapPrefabs = (GameObject)Instantiate(lp.selectMapPrefabs);
				selectMapPrefabs.name = "SelectMapPrefabs";
				lp.curPrefabs = selectMapPrefabs;
				lp.UIFixer(selectMapPrefabs);
			}
			
			else if(modelType == ModelType.SelectMapModel)
			{
				
				ac.StopAll();
				
				LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
				Destroy(lp.curPrefabs);
				GameObject selectMapPrefabs = (GameObject)Instantiate(lp.selectMapPrefabs);
				selectMapPrefabs.name = "SelectMapPrefabs";
				lp.curPrefabs = selectMapPrefabs;
				lp.UIFixer(selectMapPrefabs);
			}
			
			else if(modelType == 3)//加载车库
			{
				ac.StopAll();
				
				LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
				Destroy(lp.curPrefabs);
				GameObject carGaragePrefabs = (GameObject)Instantiate(lp.carGaragePrefabs);
				carGaragePrefabs.name = "CarGaragePrefabs";
				lp.curPrefabs = carGaragePrefabs;
				lp.UIFixer(carGaragePrefabs);
			}			
			else if(modelType == 4){
			}
		}
		// The Android back key opens the same exit dialog as EZExit.
		if(Application.platform == RuntimePlatform.Android)//如果平台是android
		{
			if(Input.GetKeyDown(KeyCode.Escape))//如果手机返回键被按下
			{
				CreateExitGame();
			}
		}
	}
		
	//Play按钮点击事件
	void EZBtn1()
	{
		// Play is ignored while isGuideReward is set.
		if(StaticInfo.isGuideReward){
			return;
		}
		isPlayBtnOut = true;
		modelType = 1;
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	//开车点击事件
	void EZBtn2()
	{
		// Blocked when a profile exists and the game is not bought, or while any of the three
		// guide flags is set.
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
		{
			return;
		}
				
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2 || StaticInfo.Profile.isGudie3)
			{
				return;
			}
		}
		isPlayBtnOut = true;
		modelType = ModelType.SelectMapModel;
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	//车库点击事件
	void EZBtn3()
	{
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
		{
			return;
		}
		// isGuideReward lets the garage open even while guide flags are set.
		if(StaticInfo.isGuideReward)
		{
			isPlayBtnOut = true;
			modelType = 3;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
			return;
		}
		
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2 || StaticInfo.Profile.isGudie3)
			{
				return;
			}
		}
		isPlayBtnOut = true;
		modelType = 3;
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	//设置点击事件
	void EZSetup()
	{
		// Builds the panel only once. Each option is wired to its handler by method name, and its
		// check mark is set from the current flag.
		if(curCoverSetup == null)
		{
			curCoverSetup = (GameObject)Instantiate(coverSetup);
			curCoverSetup.transform.parent = parent.transform;
			
			UIButton button = null;
			
			button = curCoverSetup.transform.FindChild("Return").GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "EZSetupReturn";
			
			GameObject option = curCoverSetup.transform.FindChild("Music").gameObject;
			button = option.GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "EZSetupMusic";
			curMucisSureObj = option.transform.GetChild(0).gameObject;
			if(isPlayMusic)
			{
				curMucisSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
			else
			{
				curMucisSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0f);
			}
			
			
			option = curCoverSetup.transform.FindChild("Sound").gameObject;
			button = option.GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "EZSetupSound";
			curSoundSureObj = option.transform.GetChild(0).gameObject;
			if(isPlaySound)
			{
				curSoundSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
			else
			{
				curSoundSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0f);
			}
			
			option = curCoverSetup.transform.FindChild("Effect").gameObject;
			button = option.GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = "EZSetupEffect";
			curEffectSureObj = option.transform.GetChild(0).gameObject;
			if(isOpenEffect)
			{
				curEffectSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
			else
			{
				curEffectSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0f);
			}
		}
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	//设置点击中音乐点击事件
	void EZSetupMusic()
	{
		OpenMusic();
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	//设置点击中音效点击事件
	void EZSetupSound()
	{
		OpenSound();
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	//设置点击中开场动画点击事件
	void EZSetupEffect()
	{
		// Flips the flag, updates the check mark, and saves it to the profile when one exists.
		if(isOpenEffect){
			isOpenEffect = false;
		}
		else{
			isOpenEffect = true;	
		}
		
		if(isOpenEffect)
		{
			curEffectSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		else
		{
			curEffectSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		}
		
		if(StaticInfo.Profile != null)
		{
			StaticInfo.Profile.isOpenEffect = isOpenEffect;
			FileOperation.SaveProfile();
		}
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void OpenMusic()
	{
		// SetMusic receives the value from before the flip; then the flag and check mark are
		// flipped and the profile is saved.
		if(isPlayMusic)
		{
			ac.SetMusic(isPlayMusic);
			
			curMucisSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0f);
			isPlayMusic = false;
		}
		else
		{
			ac.SetMusic(isPlayMusic);
			
			curMucisSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			isPlayMusic = true;
		}
		
		if(StaticInfo.Profile != null)
		{
			StaticInfo.Profile.isPlayMusic = isPlayMusic;
			FileOperation.SaveProfile();
		}
		
		ChangeMusicValue();
	}
	
	void OpenSound()
	{
		if(isPlaySound)
		{
			ac.SetSound(isPlaySound);
			
			curSoundSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0f);
			isPlaySound = false;
		}
		else
		{
			ac.SetSound(isPlaySound);
			
			curSoundSureObj.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			isPlaySound = true;
		}
		
		if(StaticInfo.Profile != null)
		{
			StaticInfo.Profile.isPlaySound = isPlaySound;
			FileOperation.SaveProfile();
		}
		
		ChangeMusicValue();
	}
	
	/// <summary>
	/// Copies both flags into the profile without saving it.
	/// </summary>
	void ChangeMusicValue()
	{
		if(StaticInfo.Profile != null)
		{
			StaticInfo.Profile.isPlayMusic = isPlayMusic;
			StaticInfo.Profile.isPlaySound = isPlaySound;
		}
	}
	
	
	/// <summary>
	/// Clearing the field lets the next EZSetup build a fresh panel.
	/// </summary>
	void EZSetupReturn()
	{
		if(curCoverSetup != null)
		{
			Destroy(curCoverSetup);
			curCoverSetup = null;
		}
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZExit()
	{
		CreateExitGame();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	public void CreateExitGame()
	{
		// Allows only one exit dialog at a time. Its yes and no buttons call back into this
		// component by method name.
		if(curExitGame == null)
		{
			curExitGame = (GameObject)Instantiate(exitGame);
			curExitGame.transform.position = new Vector3(0, 0, -10);
			
			curExitGame.transform.FindChild("ExitFont").GetComponent<SpriteText>().Text = "是否退出游戏？";
			
			UIButton exitYesButton = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
			exitYesButton.scriptWithMethodToInvoke = this;
			exitYesButton.methodToInvoke = "EZExitYes";
			
			UIButton exitNoButton = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
			exitNoButton.scriptWithMethodToInvoke = this;
			exitNoButton.methodToInvoke = "EZExitNo";
		}
	}
	
	/// <summary>
	/// Called from EZExitNo. Clearing the field lets CreateExitGame build the dialog again.
	/// </summary>
	public void DestroyExitGame()
	{
		if(curExitGame != null)
		{
			Destroy(curExitGame);
			curExitGame = null;
		}
	}
	
	public void EZExitYes()
	{
		TalkingDataGA.OnEnd();
		Application.Quit();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	public void EZExitNo()
	{
		DestroyExitGame();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
}
