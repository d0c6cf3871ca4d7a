/*
 * Runs the in-race HUD. On start it picks the player's starting HP from the profile according to
 * the selected car. Each physics step it shows that HP and the coin count. While the game is
 * paused, it steps a start-light countdown that ends by clearing StaticInfo.IsGamePause. It also
 * creates and removes short-lived overlays: rating text, danger and lightning-immune tips, win,
 * lose and revive frames. At level end it ticks the mission rows of the evaluate frame one by one,
 * then loads the Loading scene. Call CreateStartLightBegin before the countdown can run, because
 * StarLightAni does nothing until the light rig exists.
 */
using UnityEngine;
using System.Collections;

public class GameUIData : MonoBehaviour{
	
	public GamingEvent gEvent;
	public GameObject UIParent;
	public GameMissionManager gmm;
	public StoryLogic storyLogic;
	
	
	public GameObject gamingPanel;
	
	public GameMissionInit missionInit;
	
	
	public GameObject hpParent;
	int maxhpNum = 8;
	public GameObject[] hpNums;
	/// <summary>
	/// Digit objects now showing the HP. They are destroyed and rebuilt whenever the displayed
	/// value is redrawn.
	/// </summary>
	private GameObject[] curHpNums;
	private GameObject[] curHps;
	private int hpId = 0;
	/// <summary>
	/// HP value recorded when the HP digits were first built; CurPlayerHp skips redrawing while the
	/// incoming HP equals it.
	/// </summary>
	private int lastHp;
	private bool isPlaySubHpAni = false;//是否播放减员动画标志
	
	public SpriteText moneyText;
	public GameObject[] nums;
	
	public GameObject timeParent;
	
	float timeNum = 1.5f;
	int minuteTime = 0, secondTime = 0, millisecondTime = 0;
	float liveTime = 0;
	
	
	GameObject[] distanceNumObj ;
	GameObject[] minuteTimeObj1 ;
	GameObject[] minuteTimeObj2 ;
	GameObject[] minuteTimeObj3 ;
	GameObject[] secondTimeObj1 ;
	GameObject[] secondTimeObj2 ;
	GameObject[] secondTimeObj3 ;
	GameObject[] millisecondTimeObj1 ;
	GameObject[] millisecondTimeObj2 ;
	GameObject[] millisecondTimeObj3 ;
	
	[HideInInspector]
	public GameObject curRevive = null;
	
	public GameObject rocketButton;
	
	public GameObject flyButton;
	public UISlider flySlider;
	float flyScale = 1.0f;//飞行按钮抖动速度
	bool isFlyBtnPlay = false;//飞行按钮是否播放抖动动画标志
	/// <summary>
	/// Counts completed grow cycles of the fly-button shake; reaching 6 ends the shake.
	/// </summary>
	float flyCountDown = 0;//飞行按钮播放抖动次数
	
	public GameObject rocketPenssz;
	
	[HideInInspector]
	public GameObject curWinTip;
	[HideInInspector]
	public GameObject curLostTip;
	
	private float lightDownTime = 0;//开始红绿灯的流逝时间
	bool isPlayLightDown = true;//对方红绿灯音效是否播放过得标志
	
	public GameObject startLight;
	public GameObject greenLightL;
	public GameObject greenLightC;
	public GameObject greenLightR;
	public GameObject redLightL;
	public GameObject redLightC;
	public GameObject redLightR;
	
	GameObject curStartLight;
	GameObject curLeftLight;
	GameObject curCenterLight;
	GameObject curRightLight;
	GameObject curTempLight;
	/// <summary>
	/// Step of the start-light state machine. Even steps wait one second, odd steps swap lamps, and
	/// step 10 means finished.
	/// </summary>
	int lightPlayOrder = 0;
	float lightTime = 0;
	/// <summary>
	/// Cleared after the end-of-level branch in Update runs, so the scene load or story call
	/// happens only once.
	/// </summary>
	bool isEnd = true;
	
	public GameObject good;
	public GameObject perfect;
	public GameObject challengeSucceed;
	public GameObject newRecord;
	
	public AnimationClip evaluateClip;
	[HideInInspector]
	public GameObject curEvaluate;
	public GameObject dangerousTip;
	GameObject curDangerousTip;
	/// <summary>
	/// Seconds the danger tip has been visible; CreateDangerousTip resets it and Update removes the
	/// tip at 3.
	/// </summary>
	float dangerousCountDown = 0;
	
	public GameObject lightningImmune;
	GameObject curLightningImmune;
	UIProgressBar lightningImmunePB;
	
	
	GameObject curNewShowTip;
	public AnimationClip newShowFlyClip;
	public AnimationClip newShowRocketClip;
	
	bool isGuideRocketOpen = false;
	
	private float curLastTime = 0;
	private bool isResetHp = false;//复活重置血量
	
	[HideInInspector]
	public GameObject curEvaluateFrame;//当局评定框
	[HideInInspector]
	public int curEvaluateFrameOrderID;//当局评定任务顺序ID
	
	/// <summary>
	/// Check-mark objects for the three evaluate rows, created one at a time by Update.
	/// </summary>
	GameObject gouObj1 ;
	GameObject gouObj2 ;
	GameObject gouObj3 ;
	
	public int sureRevive = 0; //是否复活休息界面是否可见  0 不可见  1 可见
	
	/// <summary>
	/// When true, CreateRevive returns at once and no revive frame appears.
	/// </summary>
	public bool isDotRevive = false;
	
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	/// <summary>
	/// 初始化界面状态
	/// </summary>
	private void Init(){
		minuteTimeObj1 = new GameObject[1];
		minuteTimeObj2 = new GameObject[1];
		minuteTimeObj3 = new GameObject[2];
		secondTimeObj1 = new GameObject[1];
		secondTimeObj2 = new GameObject[1];
		secondTimeObj3 = new GameObject[2];
		millisecondTimeObj1 = new GameObject[1];
		millisecondTimeObj2 = new GameObject[1];
		millisecondTimeObj3 = new GameObject[2];
		distanceNumObj = new GameObject[8];
		
		// The starting HP comes from the profile field matching SelectPlayerInit.curPlayerCar (0,
		// 1 or 2), and both MaxHP and HP are set so the player starts full. Any other car index
		// leaves StaticInfo untouched; without a profile, both are 8.
		if(StaticInfo.Profile != null){
			if(SelectPlayerInit.curPlayerCar == 0){
				int m = StaticInfo.Profile.MaxHP_Lady;
				StaticInfo.MaxHP = m;
				StaticInfo.HP = m;
			}else if(SelectPlayerInit.curPlayerCar == 1){
				int m = StaticInfo.Profile.MaxHP_Yellow;
				StaticInfo.MaxHP = m;
				StaticInfo.HP = m;
			}else if(SelectPlayerInit.curPlayerCar == 2){
				int m = StaticInfo.Profile.MaxHP_Boss;
				StaticInfo.MaxHP = m;
				StaticInfo.HP = m;
			}
		}else{
			int m = 8;
			StaticInfo.MaxHP = m;
			StaticInfo.HP = m;
		}
		// An HP of 0 draws nothing here (see CreatePlayerHp).
		CreatePlayerHp(StaticInfo.HP);
		
		moneyText.Text = "0";
		
		
		// Feature tips appear only with a profile, no guide flag set, a mode other than
		// SelectMapModel, and map type 0. Fly unlocks from level 4 and rocket from level 7. Each
		// flag is saved at once, so each tip shows once per profile.
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isGudie1 && !StaticInfo.Profile.isGudie2 && !StaticInfo.Profile.isGudie3 && CoverEvent.modelType != ModelType.SelectMapModel && SelectMapInit.mapTypeId == 0){
			if(!StaticInfo.Profile.isShowFly && SelectLevelInit.levelId >= 4){
				StaticInfo.Profile.isShowFly = true;
				FileOperation.SaveProfile();
				// The tip prefab gets an Animation and plays the clip under the name "Clip";
				// Update destroys the tip once "Clip" stops playing.
				curNewShowTip = (GameObject)Instantiate(Resources.Load("UI/Guide/GuideClickTip"));
				curNewShowTip.transform.parent = UIParent.transform;
				curNewShowTip.transform.GetChild(0).GetComponent<SpriteText>().Text = "新功能";
				curNewShowTip.AddComponent<Animation>();
				curNewShowTip.animation.AddClip(newShowFlyClip, "Clip");
				curNewShowTip.animation.Play("Clip");
			}
			if(!StaticInfo.Profile.isShowrocket && SelectLevelInit.levelId >= 7){
				StaticInfo.Profile.isShowrocket = true;
				FileOperation.SaveProfile();
				curNewShowTip = (GameObject)Instantiate(Resources.Load("UI/Guide/GuideClickTip"));
				curNewShowTip.transform.parent = UIParent.transform;
				curNewShowTip.transform.GetChild(0).GetComponent<SpriteText>().Text = "新功能";
				curNewShowTip.AddComponent<Animation>();
				curNewShowTip.animation.AddClip(newShowRocketClip, "Clip");
				curNewShowTip.animation.Play("Clip");
			}
		}
	}
	
	/// <summary>
	/// Public entry that builds the start-light rig; the countdown itself is stepped by
	/// StarLightAni from FixedUpdate.
	/// </summary>
	public void CreateStartLightBegin(){
		CreateStartLight();
	}
	
	/// <summary>
	/// Setting isGuideRocketOpen keeps Update from hiding the rocket controls again while the
	/// profile's isShowrocket is still false.
	/// </summary>
	public void OpenRocket(){
		rocketButton.SetActiveRecursively(true);
		rocketPenssz.SetActiveRecursively(true);
		
		isGuideRocketOpen = true;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		//飞行按钮抖动
		FlyBtnCD();
		
		//引导进入控制飞行按钮和火箭按钮
		if(StaticInfo.Profile != null){
			// These checks run every frame, so the fly button stays hidden until the profile's
			// isShowFly flag is set.
			if(!StaticInfo.Profile.isShowFly){
				flyButton.SetActiveRecursively(false);
			}
			if(!StaticInfo.Profile.isShowrocket && !isGuideRocketOpen){
				rocketButton.SetActiveRecursively(false);
				rocketPenssz.SetActiveRecursively(false);
			}
		}
		
		//新功能滚动提示
		if(curNewShowTip != null && !curNewShowTip.animation.IsPlaying("Clip")){
			Destroy(curNewShowTip);
		}
		
		// The countdown sound plays once, one second after the light rig exists; nothing in this
		// class sets isPlayLightDown back to true.
		if(isPlayLightDown && curStartLight !=null){
			lightDownTime += Time.deltaTime;
			if(lightDownTime >= 1f && StaticInfo.ScenesMusic != null){
				StaticInfo.ScenesMusic.Play("SE_Gaming_CountDown");
				isPlayLightDown = false;
			}
		}
		
		//雷电免疫道具进度条控制
		if(curLightningImmune != null && lightningImmunePB != null){
			// The bar value is clickdown times 0.2, so 3 clicks give 0.6; a value of 0 or less
			// removes the bar.
			lightningImmunePB.Value = gEvent.clickdown*0.2f;
			if(lightningImmunePB.Value <= 0){
				DestroyLightningImmune();
			}
		}
		
		// The immune bar exists only while the player's car is in the Slow state.
		// CreateLightningImmune does nothing if the bar already exists.
		if(StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow){
			CreateLightningImmune();
		}else{
			DestroyLightningImmune();
		}
		
		// The danger tip removes itself 3 seconds after CreateDangerousTip created it.
		if(curDangerousTip != null){
			dangerousCountDown += Time.deltaTime;
			if(dangerousCountDown >= 3){
				DestroyDangerousTip();
			}
		}
		
		//弹飞道具按钮点击后播放放大缩小抖动动画
		if(isFlyBtnPlay){
			flyButton.transform.localScale = new Vector3(flyScale,flyScale,1);
			flyScale+=0.01f;
			if(flyScale >= 1.5f){
				flyScale = 1;
				flyCountDown++;
				if(flyCountDown >= 6){
					flyButton.transform.localScale = new Vector3(flyScale,flyScale,1);
					flyCountDown = 0;
					isFlyBtnPlay = false;
				}
			}
		}
		
		//关卡评定框效果
		if(curEvaluateFrame != null){
			if(curEvaluateFrameOrderID == 0){
				if(gouObj1 == null){
					gouObj1 = (GameObject)Instantiate(Resources.Load("UI/Gaming/Gou"));
					// The three marks share an x offset and sit 4.3 units apart vertically: at
					// 4.3, 0 and -4.3.
					gouObj1.transform.position = UIParent.transform.position + new Vector3(-11.6f,4.3f,-11f);
					curEvaluateFrame.animation.Play("MissionFrame");
				}
				if(!gouObj1.animation.IsPlaying("EvaluateGou")){
					curEvaluateFrameOrderID = 1;
				}
			}else if(curEvaluateFrameOrderID == 1){
				if(StaticInfo.Mission1Complete){
					if(gouObj2 == null){
						gouObj2 = (GameObject)Instantiate(Resources.Load("UI/Gaming/Gou"));
						gouObj2.transform.position = UIParent.transform.position + new Vector3(-11.6f,0f,-11f);
						curEvaluateFrame.animation.Play("MissionFrame");
					}
					if(!gouObj2.animation.IsPlaying("EvaluateGou")){
						curEvaluateFrameOrderID = 2;
					}
				}else{
					curEvaluateFrameOrderID = 2;
				}
			}else if(curEvaluateFrameOrderID == 2){
				if(StaticInfo.Mission2Complete){
					if(gouObj3 == null){
						gouObj3 = (GameObject)Instantiate(Resources.Load("UI/Gaming/Gou"));
						gouObj3.transform.position = UIParent.transform.position + new Vector3(-11.6f,-4.3f,-11f);
						curEvaluateFrame.animation.Play("MissionFrame");
					}
					if(!gouObj3.animation.IsPlaying("EvaluateGou")){
						curEvaluateFrameOrderID = 3;
					}
				}else{
					curEvaluateFrameOrderID = 3;
				}
			}else if(isEnd){
				// Level index 97 tears down the frame and marks and hands off to
				// storyLogic.CreateStory12 when a StoryLogic is assigned. In every other case IEnd
				// loads the Loading scene after half a second.
				if(StaticInfo.SelectedLevelIndex == 97){
					Destroy(curEvaluateFrame);
					curEvaluateFrame = null;
					Destroy(gouObj1);
					gouObj1 = null;
					Destroy(gouObj2);
					gouObj2 = null;
					Destroy(gouObj3);
					gouObj3 = null;
					if(storyLogic != null){
						storyLogic.CreateStory12();
					}else{
						StartCoroutine(IEnd());
					}
				}else{
					StartCoroutine(IEnd());
				}
				isEnd = false;
			}
		}
		
		ReviveAniLogic();
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate(){
		//暂停相关显示
		if(StaticInfo.IsGamePause){
			if(!StaticInfo.isGuideStory3){
				StarLightAni();
			}
		}else{
			//显示金币信息
			moneyText.Text = StaticInfo.CurrentCoins.ToString();
			
			//血量信息
			CurPlayerHp(StaticInfo.HP);
			
			//播放减少血量动画
			SubPlayHpAni();
			
		}
		
		
		//优秀，完美文字脚本销毁
		if(curEvaluate != null && !curEvaluate.animation.IsPlaying("evaluateClip")){
			DestroyEvaluate();
		}
		
	}
	
	
	
	/// <summary>
	/// Creates the start light.
	/// </summary>
	private void CreateStartLight(){
		// The rig sits 6 units above the UI parent. The three lamp children are cached by name,
		// and StarLightAni replaces each lamp's first child.
		curStartLight = (GameObject)Instantiate(startLight);
		curStartLight.transform.position = UIParent.transform.position + new Vector3(0f,6f,0f);
		curStartLight.transform.parent = UIParent.transform;
		
		curLeftLight = curStartLight.transform.FindChild("LeftLight").gameObject;
		curCenterLight = curStartLight.transform.FindChild("CentreLight").gameObject;
		curRightLight = curStartLight.transform.FindChild("RightLight").gameObject;
	}
	
	
	
	/// <summary>
	/// Start lights the ani.
	/// </summary>
	private void StarLightAni(){
		// Timeline: left lamp turns red at about 1 s, center at 2 s and right at 3 s. All three
		// turn green at 4 s, and at 5 s the rig is destroyed and the game unpaused.
		if(curStartLight == null){
			return;
		}
		
		lightTime += Time.deltaTime;
		switch(lightPlayOrder){
		case 0:
			if(lightTime >= 1){
				lightTime = 0;
				lightPlayOrder++;
			}
			break;
		case 1:
			// Each lamp's current sprite is its first child; it is destroyed and the new light
			// placed 1 unit nearer on z and parented to the lamp.
			Destroy(curLeftLight.transform.GetChild(0).gameObject);
			curTempLight = (GameObject)Instantiate(redLightL);
			curTempLight.transform.position = curLeftLight.transform.position + new Vector3(0f,0f,-1f);
			curTempLight.transform.parent = curLeftLight.transform;
			lightPlayOrder++;
			break;
		case 2:
			if(lightTime >= 1){
				lightTime = 0;
				lightPlayOrder++;
			}
			break;
		case 3:
			Destroy(curCenterLight.transform.GetChild(0).gameObject);
			curTempLight = (GameObject)Instantiate(redLightC);
			curTempLight.transform.position = curCenterLight.transform.position + new Vector3(0f,0f,-1f);
			curTempLight.transform.parent = curCenterLight.transform;
			lightPlayOrder++;
			break;
		case 4:
			if(lightTime >= 1){
				lightTime = 0;
				lightPlayOrder++;
			}
			break;
		case 5:
			Destroy(curRightLight.transform.GetChild(0).gameObject);
			curTempLight = (GameObject)Instantiate(redLightR);
			curTempLight.transform.position = curRightLight.transform.position + new Vector3(0f,0f,-1f);
			curTempLight.transform.parent = curRightLight.transform;
			lightPlayOrder++;
			break;
		case 6:
			if(lightTime >= 1){
				lightTime = 0;
				lightPlayOrder++;
			}
			break;
		case 7:
			Destroy(curLeftLight.transform.GetChild(0).gameObject);
			Destroy(curCenterLight.transform.GetChild(0).gameObject);
			Destroy(curRightLight.transform.GetChild(0).gameObject);
			
			curTempLight = (GameObject)Instantiate(greenLightC);
			curTempLight.transform.position = curCenterLight.transform.position + new Vector3(0f,0f,-1f);
			curTempLight.transform.parent = curCenterLight.transform;
			
			curTempLight = (GameObject)Instantiate(greenLightL);
			curTempLight.transform.position = curLeftLight.transform.position + new Vector3(0f,0f,-1f);
			curTempLight.transform.parent = curLeftLight.transform;
			
			curTempLight = (GameObject)Instantiate(greenLightR);
			curTempLight.transform.position = curRightLight.transform.position + new Vector3(0f,0f,-1f);
			curTempLight.transform.parent = curRightLight.transform;
			lightPlayOrder++;
			break;
		case 8:
			if(lightTime >= 1){
				lightTime = 0;
				lightPlayOrder++;
			}
			break;
		case 9:
			Destroy(curStartLight);
			StaticInfo.IsGamePause = false;
			lightPlayOrder++;
			// After this, lightPlayOrder is 10, which matches no case, so later calls only add to
			// lightTime.
			Resources.UnloadUnusedAssets();
			break;
		}
	}
	
	/// <summary>
	/// Creates the player hp.
	/// </summary>
	/// <param name="hpNum">Hp number.</param>
	private void CreatePlayerHp(int hpNum){
		// With HP 0 no digits are built and lastHp keeps its old value.
		if(hpNum == 0){
			return;
		}
		CreateNum createNum = new CreateNum();
		// The returned objects are kept in curHpNums so later redraws can destroy them.
		curHpNums = createNum.GetNumCreateObj(hpNum,hpParent.transform.position,new Vector3(1f,1f,1f),2f,hpParent,hpNums);
		lastHp = StaticInfo.HP;
	}
	
	public void SetMaxPlayerHp(int hp){
		maxhpNum = hp;
	}
	
	/// <summary>
	/// Curs the player hp.
	/// </summary>
	/// <param name="curHp">Cur hp.</param>
	public void CurPlayerHp(int curHp){
		// Equal to lastHp means nothing to redraw. Otherwise the old digits are destroyed and new
		// ones built for curHp.
		if(curHp == lastHp){
			return;
		}
		if(curHpNums != null){
			for(int i = 0;i <curHpNums.Length;i++){
				Destroy(curHpNums[i]);
			}
		}
		CreateNum createNum = new CreateNum();
		curHpNums = createNum.GetNumCreateObj(curHp,hpParent.transform.position,new Vector3(1f,1f,1f),2f,hpParent,hpNums);
		
	}
	
	/// <summary>
	/// Redraws the HP like CurPlayerHp but without the lastHp check, with 0 instead of 2 as the
	/// fourth argument, and it sets isResetHp. curHpNums must already be non-null.
	/// </summary>
	public void ResetPlayerHp(int curHp){
		for(int i = 0;i <curHpNums.Length;i++){
			Destroy(curHpNums[i]);
		}
		CreateNum createNum = new CreateNum();
		curHpNums = createNum.GetNumCreateObj(curHp,hpParent.transform.position,new Vector3(1f,1f,1f),0f,hpParent,hpNums);
		isResetHp = true;
	}
	
	/// <summary>
	/// Replaces the HP digits with a display of 0, using the same arguments as ResetPlayerHp.
	/// </summary>
	public void DotShowPlayerHp(){
		for(int i = 0;i <curHpNums.Length;i++){
			Destroy(curHpNums[i]);
		}
		CreateNum createNum = new CreateNum();
		curHpNums = createNum.GetNumCreateObj(0,hpParent.transform.position,new Vector3(1f,1f,1f),0f,hpParent,hpNums);
	}
	
	/// <summary>
	/// Subs the play hp animation.
	/// </summary>
	private void SubPlayHpAni(){
		// Plays "HpEffect" on curHps[hpId] once per raised flag; the index is checked against
		// StaticInfo.MaxHP first.
		if(isPlaySubHpAni){
			if(hpId >= 0 && hpId < StaticInfo.MaxHP){
				curHps[hpId].animation.Play("HpEffect");
			}
			isPlaySubHpAni = false;
		}
	}
	
	/// <summary>
	/// Curs the distance.
	/// </summary>
	/// <param name="curDis">Cur dis.</param>
	public void CurDistance(int curDis){
	}
	
	/// <summary>
	/// Curs the game time.
	/// </summary>
	/// <param name="curTime">Cur time.</param>
	public void CurGameTime(float curTime){
	}
	
	public void CreateWinTip(){
		// The null guard means the win tip is created, and FinishMissionDaoDaZhongDian called,
		// only once while the tip exists.
		if(curWinTip == null){
			curWinTip = (GameObject)Instantiate(Resources.Load("UI/Gaming/WinTip"));
			curWinTip.transform.position = UIParent.transform.position + new Vector3(0,0,-1);
			curWinTip.transform.parent = UIParent.transform;
			
			
			
			missionInit.FinishMissionDaoDaZhongDian();
		}
	}
	
	public void CreateEvaluateFrame(){
		// Hides the gaming panel and sets the order id to 0, which starts Update's check-mark
		// sequence. Children 1 and 2 of the frame's first child get the texts of the current
		// level's two missions.
		if(curEvaluateFrame == null){
			curEvaluateFrame = (GameObject)Instantiate(Resources.Load("UI/Gaming/Level_Frame"));
			curEvaluateFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-10);
			curEvaluateFrame.transform.parent = UIParent.transform;
			
			gamingPanel.SetActiveRecursively(false);
			
			curEvaluateFrameOrderID = 0;
			
			LevelModel lm = StaticInfo.CurrentLevel;
			GameObject fb = curEvaluateFrame.transform.GetChild(0).gameObject;
			SpriteText mySpriteText = null;
			mySpriteText = fb.transform.GetChild(1).GetComponent<SpriteText>();
			mySpriteText.Text = missionInit.InitFont(lm.Mission1Index,lm.Mission1Value);
			mySpriteText = fb.transform.GetChild(2).GetComponent<SpriteText>();
			mySpriteText.Text = missionInit.InitFont(lm.Mission2Index,lm.Mission2Value);
		}
	}
		
	
	/// <summary>
	/// After a 0.5 s wait it restores normal time scale, clears ScenesMusic, sets the loading type
	/// to 1 and loads the Loading scene.
	/// </summary>
	IEnumerator IEnd ()
	{
		yield return new WaitForSeconds (0.5f);
		Time.timeScale = 1;
		StaticInfo.ScenesMusic = null;
		LoadingInit.loadType = 1;
		Application.LoadLevel("Loading");
	}
	
	
	public void CreateLoseTip(){
		// Created only once while a lose tip exists, placed 1 unit in front of the UI parent.
		if(curLostTip == null){
			curLostTip = (GameObject)Instantiate(Resources.Load("UI/Gaming/LostTip"));
			curLostTip.transform.position = UIParent.transform.position + new Vector3(0,0,-1);
			curLostTip.transform.parent = UIParent.transform;
		}
	}
	
	/// <summary>
	/// An id of 1 shows good and any other id shows perfect; nothing happens if a rating overlay is
	/// already shown.
	/// </summary>
	public void CreateEvaluate(int id){
		if(curEvaluate == null){
			if(id == 1){
				curEvaluate = (GameObject)Instantiate(good);
			}else{
				curEvaluate = (GameObject)Instantiate(perfect);
			}
			
			curEvaluate.transform.position = UIParent.transform.position + new Vector3(0f,0f,-1f);
			curEvaluate.transform.parent = UIParent.transform;
			Animation ani = curEvaluate.AddComponent<Animation>();
			ani.AddClip(evaluateClip,"evaluateClip");
			ani.Play("evaluateClip");
		}
	}
	
	/// <summary>
	/// Unlike CreateEvaluate, no Animation is added here, so the challengeSucceed prefab's own
	/// Animation component receives the clip.
	/// </summary>
	public void CreateChallengeSucceed(){
		if(curEvaluate == null){
			curEvaluate = (GameObject)Instantiate(challengeSucceed);
			
			curEvaluate.transform.position = UIParent.transform.position + new Vector3(0f,0f,-1f);
			curEvaluate.transform.parent = UIParent.transform;
			curEvaluate.animation.AddClip(evaluateClip,"evaluateClip");
			curEvaluate.animation.Play("evaluateClip");
		}
	}
	
	public void DestroyEvaluate(){
		if(curEvaluate != null){
			Destroy(curEvaluate);
			curEvaluate = null;
		}
	}
	
	/// <summary>
	/// An Animation is added only when the prefab lacks one, then the shared clip plays under
	/// "evaluateClip" so FixedUpdate can detect its end.
	/// </summary>
	public void CreateNewRecord(){
		if(curEvaluate == null){
			curEvaluate = (GameObject)Instantiate(newRecord);
			
			curEvaluate.transform.position = UIParent.transform.position + new Vector3(0f,0f,-1f);
			curEvaluate.transform.parent = UIParent.transform;
			if(curEvaluate.animation == null){
				curEvaluate.AddComponent<Animation>();
			}
			
			curEvaluate.animation.AddClip(evaluateClip,"evaluateClip");
			curEvaluate.animation.Play("evaluateClip");
		}
	}
	
	public void CreateRevive(){
		if(isDotRevive){
			return;
		}
		// Repeated calls are no-ops while a frame exists. The Yes and No buttons are wired to
		// gEvent's EZReviveYes and EZReviveNo by method name.
		if(curRevive == null){
			
				curRevive = (GameObject)Instantiate(Resources.Load("UI/Gaming/ReviveFrame"));
				curRevive.transform.position = UIParent.transform.position + new Vector3(0,0,-10);
				curRevive.transform.parent = UIParent.transform;
			
			
			UIButton btnYes = curRevive.transform.FindChild("ReviveYes").GetComponent<UIButton>();
			btnYes.scriptWithMethodToInvoke = gEvent;
			btnYes.methodToInvoke = "EZReviveYes";
			UIButton btnNo = curRevive.transform.FindChild("ReviveNo").GetComponent<UIButton>();
			btnNo.scriptWithMethodToInvoke = gEvent;
			btnNo.methodToInvoke = "EZReviveNo";
			
		}
	}
	
	private void ReviveAniLogic(){
		// Once the frame's "BuyTip" animation has stopped, the game is forced into pause every
		// frame for as long as the revive frame exists.
		if(curRevive != null && !curRevive.transform.FindChild("ReviveFrame").animation.IsPlaying("BuyTip")){
			StaticInfo.IsGamePause = true;
		}
	}
	
	/// <summary>
	/// Coroutine form of CreateRevive that waits 0.5 s of scaled time first.
	/// </summary>
	public IEnumerator IECreateRevive(){
		yield return new WaitForSeconds (0.5f);
		CreateRevive();
	}
	
	public void DestroyRevive(){
		if(curRevive != null){
			Destroy(curRevive);
			curRevive = null;
		}
	}
	
	public void CreateDangerousTip(){
		if(curDangerousTip == null){
			curDangerousTip = (GameObject)Instantiate(dangerousTip);
			// The tip is offset (26, 0, 20) from the UI parent, and its countdown restarts from 0.
			curDangerousTip.transform.position = UIParent.transform.position + new Vector3(26f,0f,20f);
			curDangerousTip.transform.parent = UIParent.transform;
			
			dangerousCountDown = 0;
		}
	}
	
	public void DestroyDangerousTip(){
		if(curDangerousTip != null){
			Destroy(curDangerousTip);
			curDangerousTip = null;
		}
	}
	
	public void CreateLightningImmune(){
		if(curLightningImmune == null){
			Vector3 p = GameObject.Find("Main Camera").camera.WorldToScreenPoint(StaticInfo.Player.transform.position);//世界坐标转换屏幕坐标，让道具进度条随主角移动
			// Player screen x relative to screen center, divided by 12, gives the bar's UI x
			// offset. For example, on a 960-wide screen with the player at x 600, (600 - 480) / 12
			// = 10.
			float pos = (p.x-Screen.width/2)/12;
			curLightningImmune = (GameObject)Instantiate(lightningImmune);
			curLightningImmune.transform.position = UIParent.transform.position + new Vector3(pos,-1f,-1f);
			curLightningImmune.transform.parent = UIParent.transform;
			
			lightningImmunePB = curLightningImmune.transform.FindChild("LightningImmune1").GetComponent<UIProgressBar>();
			// The bar and gEvent.clickdown both start at 0, and Update keeps the bar equal to
			// clickdown times 0.2.
			lightningImmunePB.Value = 0;
			gEvent.clickdown = 0;
		}
	}
	
	public void DestroyLightningImmune(){
		if(curLightningImmune != null){
			Destroy(curLightningImmune);
			curLightningImmune = null;
		}
	}
	
	//创建弹射按钮效果
	public void CreateflyButtonScale(){
		// The shake starts only when the fly feature is unlocked and the slider reads 0, which
		// FlyBtnCD also uses for a finished cooldown.
		if(StaticInfo.Profile != null && StaticInfo.Profile.isShowFly){
			if(flySlider.Value != 0){
				return;
			}
			isFlyBtnPlay = true;
		}
	}
	
	//获取弹飞按钮冷却时间，并把值给滑动条
	public void FlyBtnCD(){
		// A cooldown of 30 gives 0. A cooldown of 0 gives exactly 1, which is then shown as 0.
		flySlider.Value = 1 - StaticInfo.Player.GetComponent<CarControl>().FlyTimeCD/30;
		if(flySlider.Value == 1){
			flySlider.Value = 0;
		}
		
	}
}
