/*
 * Builds the end-of-run results screen and credits its rewards. Start decides win or loss and the
 * star count from the shared StaticInfo, SelectMapInit and SelectLevelInit statics, draws the
 * distance and coin digits, spawns the chosen car and character, credits the run's takings when
 * the profile has isBuyGame set, and saves the profile. ICreateStar spawns the star icons after
 * 1.5 seconds, removes the loading prefab, shows the camera and sets isOpenUpdate, which gates
 * Update. Update then runs a staged sequence driven by animation state: the stars finishing start
 * the panel, the panel finishing starts the evaluation, character animation and effects, and the
 * evaluation finishing opens any reward card. Public methods build guide tips and reward cards
 * whose buttons call back by method name into EndEvent or a passed script. The card builders share
 * the curEndRewardShadow slot, so only one card set exists at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// The object carrying this script needs its own Animation component holding every character clip
/// named below, because AddCharacterAni copies clips from it by name.
/// </summary>
public class EndInit : MonoBehaviour
{
	//秒表相机
	public GameObject endCamera;
	//正在加载的准备工作物体
	private GameObject curLoadingObj;
	//音效片断
	public AudioClip[] audioClips;
	
	/// <summary>
	/// Instantiated by CreateGuideTip; its first child must contain children named EndGuideFont and
	/// EndGuideBtn.
	/// </summary>
	public GameObject guideTip;
	/// <summary>
	/// Instantiated by CreateGuideJFDRewardTip and stored in curEndRewardTip, so
	/// DestroyEndRewardTip removes it.
	/// </summary>
	public GameObject guideRewardTip;
	/// <summary>
	/// Instantiated by CreateGuideJFDRewardTip2; it must contain Select_BuyTip, with the text and
	/// Yes/No button children under it.
	/// </summary>
	public GameObject guideRewardTip2;
	
	/// <summary>
	/// Shown only in endless mode, and only when the run beats the profile's stored distance.
	/// </summary>
	public GameObject weiBoBtn;
	//下一关按钮
	public GameObject nextBtn;
	//继续按钮
	public GameObject restartBtn;
	//?按钮
	public GameObject addBtn;
	//是否赢得游戏
	public bool isWin;
	//end事件脚本
	public EndEvent endEvent;
	
	/// <summary>
	/// new:
	/// 产生新纪录图片
	/// </summary>
	//是否创造新纪录成绩
	private bool isNewRecord=true;
	/// <summary>
	/// Instantiated once, when the panel stage starts, if isNewRecord is set. isNewRecord starts
	/// true, so in level mode with no profile Start leaves it true and the banner still appears.
	/// </summary>
	public GameObject endNewRecord;
	
	/// <summary>
	/// Parent of the spawned stars; each star's position is offset from this object.
	/// </summary>
	public GameObject endTilte;
	
	/// <summary>
	/// starClips is indexed by star position, so it needs as many entries as the highest starCount
	/// (3). starCount starts at 3, is replaced by GetCurrentStar when a profile exists, and is
	/// forced to 0 in endless mode.
	/// </summary>
	public GameObject star;
	public AnimationClip[] starClips;
	private GameObject[] curStars;
	private int starCount=3;
	
	/// <summary>
	/// One-shot flag for the first Update stage; cleared as soon as the panel animation has been
	/// started.
	/// </summary>
	private bool isPlayPanel=true;
	public GameObject endPanel;
	
	/// <summary>
	/// Hosts the digit objects and holds the End_Time and End_Distance labels; the drawing method
	/// that runs hides the other label. The initial numbers below are overwritten from StaticInfo
	/// before any digits are drawn.
	/// </summary>
	public GameObject endTime;
	private int endDistanceNum=55666;
	private float timeNum=268;
	
	/// <summary>
	/// Minutes, seconds and hundredths of timeNum, filled by CreateTimeNum.
	/// </summary>
	private int minuteTime;
	private int secondTime;
	private int millisecondTime;
	
	/// <summary>
	/// endBigMoney anchors the digits for this run's coins; nums holds the digit prefabs passed to
	/// every CreateNum call; moneyFont shows the profile's coin total.
	/// </summary>
	public GameObject endBigMoney;
	private int endBigMoneyNum=1000;
	public GameObject moneyFont;
	public GameObject[] nums;
	
	/// <summary>
	/// new:
	/// 评价物体
	/// </summary>
	private bool isPlayEvaluate;
	/// <summary>
	/// Exists only in level mode. It is created at zero scale and grows when evaluateClip plays.
	/// The reward stages poll that clip to know when to open the card.
	/// </summary>
	private GameObject curEvaluateObj;
	/// <summary>
	/// evaluateClip drives the evaluation sprite, evaluateClip2 the medal for one to three stars,
	/// and evaluateClip3 the lost marker for zero stars.
	/// </summary>
	public AnimationClip evaluateClip;
	public AnimationClip evaluateClip2;
	public AnimationClip evaluateClip3;
	
	/// <summary>
	/// Evaluation sprites for 3, 2, 1 and 0 stars.
	/// </summary>
	public GameObject endPerfect;
	public GameObject endGood;
	public GameObject endNotBad;
	public GameObject endVeryBad;
	
	
	/// <summary>
	/// Endless-mode frame that shows the beaten or unbeaten ranking entry. DestroyChallengeTipFrame
	/// removes it again.
	/// </summary>
	public GameObject challengeTipFrame;
	private GameObject curChallengeTipFrame;
	public GameObject challengeSucceed;
	public GameObject challengeFail;
	
	/// <summary>
	/// new:
	/// 奖励提示
	/// </summary>
	private bool isFirstWin;
	/// <summary>
	/// isFirstWin and isRepeatReward are decided by OpenLevel. The two play flags are armed by
	/// Update on a win and consumed once the evaluation clip stops.
	/// </summary>
	private bool isRepeatReward;
	private bool isPlayRewardTip;
	private bool isPlayRepeatReward;
	/// <summary>
	/// Full-screen backing for a reward card. Its UIButton is wired to the dismiss callback, and
	/// the card builders toggle its children 0, 1 and 2.
	/// </summary>
	public GameObject endRewardShadow;
	
	/// <summary>
	/// Non-null while a card set is open; every card builder returns early in that case.
	/// </summary>
	private GameObject curEndRewardShadow;
	
	public GameObject endRewardTip;
	private GameObject curEndRewardTip;
	/// <summary>
	/// Second card, used only by two-card rewards.
	/// </summary>
	private GameObject curEndRewardTip2;
	
	
	/// <summary>
	/// cars and characters are indexed by SelectPlayerInit.curPlayerCar. charEffs needs at least
	/// four entries, because AddCharEff uses indices 0 to 3.
	/// </summary>
	public GameObject[] cars;
	
	public GameObject[] characters;
	public GameObject[] charEffs;
	private GameObject curCharacter;
	/// <summary>
	/// Clip order is 0 standby, 1 win, 2 lose. BossAni has a fourth clip that Update chains after
	/// the lose clip.
	/// </summary>
	private string[] curAni;
	private string[] JackyAni = new string[]{"ACT_NanZi_Standby","ACT_NanZi_Win","ACT_NanZi_Lose"};
	private string[] EmilyAni = new string[]{"ACT_MiShu_Standby","ACT_MiShu_Win","ACT_MiShu_Lose"};
	private string[] BossAni = new string[]{"ACT_LaoBan_Standby","ACT_LaoBan_Win","ACT_LaoBan_Lose_01","ACT_LaoBan_Lose_02"};
	/// <summary>
	/// Set when the boss plays its lose clip and never cleared, so Update keeps checking it every
	/// frame.
	/// </summary>
	private bool isBossPlayAni2;
	
	//音效引擎
	private GameObject acObj;
	/// <summary>
	/// Audio helper created in Start; its Eff1 source plays the win or lose clip.
	/// </summary>
	public AudioControlUI ac;
    /// <summary> 以下是奖励物体
    /// </summary>
    public GameObject gold;
    public GameObject silver;
    public GameObject copper;
    public GameObject lost;
	/// <summary>
	/// False until ICreateStar has finished, so Update does nothing during the first 1.5 seconds.
	/// </summary>
	private bool isOpenUpdate;
	
	
	/// <summary>
	/// Time accumulated while the challenge frame is shown.
	/// </summary>
	private float challengeTipTime;
	
	
	/// <summary>
	/// Set by NextLevelValuo when the next level lies past a map's last playable level.
	/// </summary>
	public bool isTempLockNextTip;
	/// <summary>
	/// Reset to true by OpenLevel; NextLevelValuo refuses to advance when it is false.
	/// </summary>
	public bool isEnoughStarOpenLevel=true;
	
	/// <summary>
	/// Set only by guide tip 9 and read through IsShowFinger.
	/// </summary>
	private bool isShowFinger;
	
	/// <summary>
	/// Set when CreateGuideLevel shows a post-level tip. Update then leaves the end buttons
	/// disabled when the evaluation stage runs.
	/// </summary>
	private bool isSureGuideLevel;
	
	/// <summary>
	/// 转圈的图片
	/// </summary>
	public GameObject endLoading;
	/// <summary>
	/// At most one spinner exists; Update rotates it one degree per frame while it lives.
	/// </summary>
	private GameObject curEndLoading;
	/// <summary>
	/// 转圈初始化
	/// </summary>
	void Start ()
	{
		// The result camera stays off until ICreateStar finishes, and the loading prefab covers
		// the wait.
		endCamera.SetActiveRecursively(false);
		LoadingInit.loadType=100;
		curLoadingObj=(GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		// Placed at x 1000, away from the result layout.
		curLoadingObj.transform.position=new Vector3(1000,0,0);
		curLoadingObj.name="LoadingPrefabs";
		
		
		
		/// <summary>
		/// new:
		/// 解锁
		/// </summary>
		if (StaticInfo.Profile!=null) {
			// Non-buyers only: finishing map 0, level 1 queues guide tip 10 after 3.3 seconds, and
			// the End+ pulse on addBtn stops on every map and level.
			if (!StaticInfo.Profile.isBuyGame) {
				if (SelectMapInit.mapTypeId==0) {
					if (SelectLevelInit.levelId==1) {
						StartCoroutine(IGuideInReward());
					}
				}
				addBtn.animation.Stop("End+");
			}
		}
		
		
		
		
		/// <summary> 
		/// 添加优化引擎
		/// </summary>
		if (acObj==null) {
			// acObj is null when Start runs, so a fresh AudioControlUI object is created and
			// initialised with BMG1.
			acObj=(GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name="AudioControlUI";
			acObj.transform.position=new Vector3(0,0,-10);
		}
		ac=acObj.GetComponent<AudioControlUI>();
		ac.Init("BMG1");
		
		/// <summary>
		/// 获得星级评价
		/// </summary>
		if (StaticInfo.Profile!=null) {
			// Without a profile, starCount keeps its initial 3.
			starCount=StaticInfo.GetCurrentStar();
		}
		/// <summary>
		/// new:
		/// 是否赢
		/// </summary>
		
		if (CoverEvent.modelType==ModelType.SelectMapModel) {
			// Endless mode has no stars. A win needs the distance, truncated to int, to be
			// strictly greater than the rank's Journey; with no rank the run counts as a win.
			// Example: distance 1200.9 becomes 1200, which against Journey 1200 is a loss.
			starCount=0;
			if (StaticInfo.CurrentRank!=null) {
				if ((int)StaticInfo.CurrentDistance>StaticInfo.CurrentRank.Journey) {
					isWin=true;
				}else {
					isWin=false;
				}
			}else {
				isWin=true;
			}
		}else {
			// In level mode zero stars is a loss: the next button is hidden and the restart button
			// pulses instead.
			if (starCount==0) {
				nextBtn.SetActiveRecursively(false);
				restartBtn.animation.Play("EndScaleBtn");
				isWin=false;
				// iPhone only: each outcome counter is read from PlayerPrefs, incremented,
				// mirrored into StaticTalkingData and written back.
				if(Application.platform==RuntimePlatform.IPhonePlayer){
					StaticTalkingData.GameLostCount=PlayerPrefs.GetInt("GameLostCount",0);
					StaticTalkingData.GameLostCount+=1;
					Dictionary<string, object> obj=new Dictionary<string, object>();
					obj.Add("count",StaticTalkingData.GameLostCount);
					PlayerPrefs.SetInt("GameLostCount",StaticTalkingData.GameLostCount);
				}
			}else {
				// One to three stars is a win, and the next button pulses.
				nextBtn.animation.Play("EndScaleBtn");
				isWin=true;
				if (starCount==1) {
					if(Application.platform==RuntimePlatform.IPhonePlayer){
						StaticTalkingData.GameOneStarCount=PlayerPrefs.GetInt("GameOneStarCount",0);
						StaticTalkingData.GameOneStarCount+=1;
						Dictionary<string, object> obj=new Dictionary<string, object>();
						obj.Add("count",StaticTalkingData.GameOneStarCount);
						PlayerPrefs.SetInt("GameOneStarCount",StaticTalkingData.GameOneStarCount);
					}
				}else if (starCount==2) {
					if(Application.platform==RuntimePlatform.IPhonePlayer){
						StaticTalkingData.GameTwoStarCount=PlayerPrefs.GetInt("GameTwoStarCount",0);
						StaticTalkingData.GameTwoStarCount+=1;
						Dictionary<string, object> obj=new Dictionary<string, object>();
						obj.Add("count",StaticTalkingData.GameTwoStarCount);
						PlayerPrefs.SetInt("GameTwoStarCount",StaticTalkingData.GameTwoStarCount);
					}
				}else if (starCount==3) {
					if(Application.platform==RuntimePlatform.IPhonePlayer){
						StaticTalkingData.GameThreeStarCount=PlayerPrefs.GetInt("GameThreeStarCount",0);
						StaticTalkingData.GameThreeStarCount+=1;
						Dictionary<string, object> obj=new Dictionary<string, object>();
						obj.Add("count",StaticTalkingData.GameThreeStarCount);
						PlayerPrefs.SetInt("GameThreeStarCount",StaticTalkingData.GameThreeStarCount);
					}	
				}
			}
		}
		
		/// <summary>
		/// 生成
		/// </summary> 
		StartCoroutine(ICreateStar());
		
		
		/// <summary>
		/// new:
		/// 生成秒表人的画面
		/// 生成结束画面
		/// 保存保存游戏
		/// </summary>
		if (CoverEvent.modelType==ModelType.SelectMapModel) {
			// Endless mode draws the distance digits and compares the distance with the profile's
			// best.
			CreateDistanceNum();
			// Without a profile there is no record to beat.
			if (StaticInfo.Profile!=null && StaticInfo.CurrentDistance>StaticInfo.Profile.playerDistance) {
				isNewRecord=true;
				weiBoBtn.SetActiveRecursively(true);
				// The record is stored truncated to a whole number.
				StaticInfo.Profile.playerDistance=(int)StaticInfo.CurrentDistance;
				if(Application.platform==RuntimePlatform.IPhonePlayer){
					StaticTalkingData.EndlessNewRecordCount=PlayerPrefs.GetInt("EndlessNewRecordCount",0);
					StaticTalkingData.EndlessNewRecordCount+=1;
					Dictionary<string, object> obj=new Dictionary<string, object>();
					obj.Add("count",StaticTalkingData.EndlessNewRecordCount);
					PlayerPrefs.SetInt("EndlessNewRecordCount",StaticTalkingData.EndlessNewRecordCount);
				}	
			}else {
				isNewRecord=false;
				weiBoBtn.SetActiveRecursively(false);
			}
			
			
		}else {
			// Level mode never shows the share button. Its record is kept per map and level.
			weiBoBtn.SetActiveRecursively(false);
			CreateDistanceNum();
			if (StaticInfo.Profile!=null) {
				
				// BestDistanceRecord is indexed [map, level]. Only a strictly greater distance
				// replaces it, so a tie is not a new record.
				if (StaticInfo.CurrentDistance>StaticInfo.Profile.BestDistanceRecord[SelectMapInit.mapTypeId,SelectLevelInit.levelId]) {
				isNewRecord=true;
				StaticInfo.Profile.BestDistanceRecord[SelectMapInit.mapTypeId,SelectLevelInit.levelId] =StaticInfo.CurrentDistance;
				
				}else {
					isNewRecord=false;
				}
				
			}
			// Picks the evaluation sprite by star count. CreateEvaluate returns it at zero scale,
			// ready for Update to animate.
			if (starCount==3) {
				curEvaluateObj=CreateEvaluate(endPerfect);
			}else if (starCount==2) {
				curEvaluateObj=CreateEvaluate(endGood);
			}else if (starCount==1) {
				curEvaluateObj=CreateEvaluate(endNotBad);
			}else if (starCount==0) {
				curEvaluateObj=CreateEvaluate(endVeryBad);
			}
		}
		// These digits show only this run's coins. The profile total goes to moneyFont through
		// UpdateMoneyFont.
		endBigMoneyNum=StaticInfo.CurrentCoins;
		CreateNum createNum=new CreateNum(string.Empty);
		createNum.GetNumCreateObj(endBigMoneyNum,endBigMoney.transform.position+new Vector3(5.5f,-0.5f,-1),new Vector3(1,1,1),1.6f,endBigMoney,nums);
		
		
		
		/// <summary>
		/// new:
		/// 游戏里面的车
		/// 游戏里面的人物
		/// 播放动画
		/// </summary>
		GameObject tempCar=(GameObject)Instantiate(cars[SelectPlayerInit.curPlayerCar]);
		tempCar.transform.position=new Vector3(10,tempCar.transform.position.y,40);
		tempCar.transform.localEulerAngles=new Vector3(-90,220,0);
		
		// curPlayerCar 0 uses the EmilyAni clip set, 1 uses JackyAni and 2 uses BossAni; the
		// chosen set is kept in curAni for Update.
		curCharacter=(GameObject)Instantiate(characters[SelectPlayerInit.curPlayerCar]);
		curCharacter.transform.position=new Vector3(19,-8,20);
		if (SelectPlayerInit.curPlayerCar==0) {
			curCharacter=AddCharacterAni(curCharacter,EmilyAni);
			curAni=EmilyAni;
		}else if (SelectPlayerInit.curPlayerCar==1) {
			curCharacter=AddCharacterAni(curCharacter,JackyAni);
			curAni=JackyAni;
		}else if (SelectPlayerInit.curPlayerCar==2) {
			curCharacter=AddCharacterAni(curCharacter,BossAni);
			curAni=BossAni;
		}
		// The standby clip plays until Update switches to the win or lose clip.
		curCharacter.animation.Play(curAni[0]);
		
		if (CoverEvent.modelType==ModelType.SelectMapModel) {
			
		}else {
			if(StaticInfo.Profile!=null){
			// Only when all three guide flags are false. On a win, OpenLevel stores stars and
			// unlocks levels, and under three stars a post-level guide tip may follow after 2
			// seconds. This is the only place isFirstWin and isRepeatReward can be set.
			if (!StaticInfo.Profile.isGudie1&&!StaticInfo.Profile.isGudie2&&!StaticInfo.Profile.isGudie3) {
				
				
			if (isWin) {
				if (starCount<3) {
					StartCoroutine(ICreateGuideLevel());
				}
				OpenLevel();	
			}else {
				
			}
			}
			}
		}
	
		/// <summary>
		/// new:
		/// 添加金币
		/// 添加宝石
		/// 显示金币存储
		/// 保存
		/// </summary>
		if (StaticInfo.Profile!=null) {
			// Only buyers get the run's coins and gems. Endless mode always credits them; level
			// mode credits them only on a win.
			if (StaticInfo.Profile.isBuyGame) {
				if (CoverEvent.modelType==ModelType.SelectMapModel) {
					StaticInfo.Profile.Coins+=StaticInfo.CurrentCoins;
					StaticInfo.Profile.BlackStone+=StaticInfo.CurrentBlack;
					StaticInfo.Profile.BlueStone+=StaticInfo.CurrentBlue;
					StaticInfo.Profile.GreenStone+=StaticInfo.CurrentGreen;
					StaticInfo.Profile.PurpleStone+=StaticInfo.CurrentPurple;
					StaticInfo.Profile.RedStone+=StaticInfo.CurrentRed;
				}else {
					if (isWin) {
						StaticInfo.Profile.Coins+=StaticInfo.CurrentCoins;
						StaticInfo.Profile.BlackStone+=StaticInfo.CurrentBlack;
						StaticInfo.Profile.BlueStone+=StaticInfo.CurrentBlue;
						StaticInfo.Profile.GreenStone+=StaticInfo.CurrentGreen;
						StaticInfo.Profile.PurpleStone+=StaticInfo.CurrentPurple;
						StaticInfo.Profile.RedStone+=StaticInfo.CurrentRed;
					}
					
				}
			}
		}
		// The coin label is refreshed after crediting and before the save, so it shows the saved
		// total.
		UpdateMoneyFont();
		SaveData();
		
		
		// Releases assets no longer referenced after all the instantiation above.
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// new:
	/// 产生物体
	/// </summary>
	private void CreateTimeNum(){
		// Each time part is drawn as two digits: minutes at x+4 and +5.6, seconds at +8.2 and
		// +9.8, hundredths at +12.4 and +14.2. A single-digit part gets an extra 0 object in the
		// first slot; 10 or more is drawn as one number in the first slot.
		endTime.transform.FindChild("End_Distance").gameObject.SetActiveRecursively(false);
		timeNum=StaticInfo.CurrentTime;
		minuteTime=(int)(timeNum/60);
		if (minuteTime==0) {
			CreateNum createNum1=new CreateNum();
			createNum1.GetNumCreateObj(0,endTime.transform.position+new Vector3(4f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			CreateNum createNum2=new CreateNum();
			createNum2.GetNumCreateObj(0,endTime.transform.position+new Vector3(5.6f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}else if (minuteTime<10) {
			CreateNum createNum1=new CreateNum();
			createNum1.GetNumCreateObj(0,endTime.transform.position+new Vector3(4f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			CreateNum createNum2=new CreateNum();
			createNum2.GetNumCreateObj(minuteTime,endTime.transform.position+new Vector3(5.6f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}else if (minuteTime>=10) {
			CreateNum createNum=new CreateNum();
			createNum.GetNumCreateObj(minuteTime,endTime.transform.position+new Vector3(4f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}
		// Example: timeNum 268.5 gives minutes 4, drawn as 0 then 4; seconds 268 % 60 = 28;
		// hundredths (0.5 * 100) = 50.
		secondTime=(int)(timeNum%60);
		if (secondTime==0) {
			CreateNum createNum1=new CreateNum();
			createNum1.GetNumCreateObj(0,endTime.transform.position+new Vector3(8.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			CreateNum createNum2=new CreateNum();
			createNum2.GetNumCreateObj(0,endTime.transform.position+new Vector3(9.8f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}else if (secondTime<10) {
			CreateNum createNum1=new CreateNum();
			createNum1.GetNumCreateObj(0,endTime.transform.position+new Vector3(8.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			CreateNum createNum2=new CreateNum();
			createNum2.GetNumCreateObj(secondTime,endTime.transform.position+new Vector3(9.8f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}else if (secondTime>=10) {
			CreateNum createNum=new CreateNum();
			createNum.GetNumCreateObj(secondTime,endTime.transform.position+new Vector3(8.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}
		int tempInt=(int)timeNum;
		float temp=timeNum-tempInt;
		millisecondTime=(int)(temp*100);
		if (millisecondTime==0) {
			CreateNum createNum1=new CreateNum();
			createNum1.GetNumCreateObj(0,endTime.transform.position+new Vector3(12.4f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			CreateNum createNum2=new CreateNum();
			createNum2.GetNumCreateObj(0,endTime.transform.position+new Vector3(14.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}else if (millisecondTime<10) {
			CreateNum createNum1=new CreateNum();
			createNum1.GetNumCreateObj(0,endTime.transform.position+new Vector3(12.4f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			CreateNum createNum2=new CreateNum();
			createNum2.GetNumCreateObj(millisecondTime,endTime.transform.position+new Vector3(14.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}else if (millisecondTime>=10) {
			CreateNum createNum=new CreateNum();
			createNum.GetNumCreateObj(millisecondTime,endTime.transform.position+new Vector3(12.4f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}
	}
	private void CreateDistanceNum(){
		// Distance is truncated to int. The End_Time label is hidden and the whole number is drawn
		// at x+5.
		endDistanceNum=(int)StaticInfo.CurrentDistance;
		endTime.transform.FindChild("End_Time").gameObject.SetActiveRecursively(false);
		CreateNum createNum=new CreateNum(string.Empty);
		createNum.GetNumCreateObj(endDistanceNum,endTime.transform.position+new Vector3(5f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
	}
	/// <summary>
	/// Adds an Animation component and registers evaluateClip under the name evaluateClip, which
	/// Update and the reward stages query. The zero scale keeps the sprite invisible until that
	/// clip plays.
	/// </summary>
	private GameObject CreateEvaluate(GameObject obj){
		GameObject tempObj=(GameObject)Instantiate(obj);
		tempObj.AddComponent("Animation");
		tempObj.animation.AddClip(evaluateClip,"evaluateClip");
		tempObj.transform.localScale=new Vector3(0,0,0);
		return tempObj;
	}
	/// <summary>
	/// Copies each named clip from this script's own Animation into the character, adding the
	/// component first when the prefab lacks one. Every name must exist on this object.
	/// </summary>
	private GameObject AddCharacterAni(GameObject character,string[] aniName){
		if (character.animation==null) {
			character.AddComponent("Animation");
		}
		for (int i=0;i<aniName.Length;i++) {
			character.animation.AddClip(animation.GetClip(aniName[i]),aniName[i]);
		}
		return character;
	}
	/// <summary>
	/// Shows the profile's coin total; does nothing when there is no profile.
	/// </summary>
	public void UpdateMoneyFont(){
		if (StaticInfo.Profile!=null) {
		moneyFont.GetComponent<SpriteText>().Text=StaticInfo.Profile.Coins.ToString();
		}
	}
	
	/// <summary>
	/// new:
	/// 创建星级评价
	/// </summary>
	private IEnumerator ICreateStar(){
		// Stars sit at x offsets -4, 0 and 4 with z -3, -4 and -5, so each later star is drawn
		// nearer the camera. Star i plays the clip named EndStar(i+1), which Update polls to end
		// the first stage.
		yield return new WaitForSeconds(1.5f);
		curStars=new GameObject[starCount];
		for (int i=0;i<starCount;i++) {
			curStars[i]=(GameObject)GameObject.Instantiate(star);
			curStars[i].transform.position=endTilte.transform.position+new Vector3(i*4-4,1,-3-i);
			curStars[i].transform.parent=endTilte.transform;
			curStars[i].AddComponent("Animation");
			curStars[i].animation.AddClip(starClips[i],"EndStar"+(i+1));
			curStars[i].animation.Play("EndStar"+(i+1));
		}
		// With the stars placed, the loading cover is removed, the result camera is shown and
		// Update is allowed to run.
		Destroy(curLoadingObj);
		curLoadingObj=null;
		endCamera.SetActiveRecursively(true);
		isOpenUpdate=true;
	}
	
	/// <summary>
	/// new:
	/// 播放动画
	/// </summary>
	void Update()
	{
		if (!isOpenUpdate) {
			return;
		}
		
		if (StaticInfo.Profile!=null) {
		// On the free build's map 0, level 1, the end buttons are forced off at the start of every
		// frame.
		if (!StaticInfo.Profile.isBuyGame) {
			if (SelectMapInit.mapTypeId==0) {
				if (SelectLevelInit.levelId==1) {
					endEvent.isBtnEffective=false;
				}
			}
		}
		}
		if (curEndLoading!=null) {
			curEndLoading.transform.Rotate(0,0,1);
		}
		
		if (isPlayEvaluate) {
			// Second stage: runs once the panel animation has stopped. Endless mode only builds
			// the challenge frame, and only when a rank exists; level mode plays the evaluation
			// and spawns the rank marker.
			if (!endPanel.animation.IsPlaying("EndPanel")) {
				
				//创建评价物体播放动画
				if (CoverEvent.modelType==ModelType.SelectMapModel) {
					if (StaticInfo.CurrentRank!=null) {
						CreateChallengeTipFrame();
					}
				}else {
					curEvaluateObj.animation.Play("evaluateClip");
					GameObject curRankObj=null;
					if (starCount==3) {
						curRankObj=(GameObject)GameObject.Instantiate(gold);
					}else if (starCount==2) {
						curRankObj=(GameObject)GameObject.Instantiate(silver);
						
					}else if (starCount==1) {
						curRankObj=(GameObject)GameObject.Instantiate(copper);
					}else {
						curRankObj=(GameObject)GameObject.Instantiate(lost);
					}
					// One to three stars get a medal at y 6.6 animated by evaluateClip2. Zero
					// stars gets the lost marker at unit scale, y 6.3, animated by evaluateClip3.
					if(starCount>0){
					if (curRankObj!=null) {
						curRankObj.transform.position=new Vector3(0,6.6f,-1);
						Animation curRankAni=curRankObj.AddComponent<Animation>();
						curRankAni.AddClip(evaluateClip2,"EvaluateClip");
						curRankAni.Play("EvaluateClip");
					}
					}else {
						if (curRankObj!=null) {
							curRankObj.transform.localScale=new Vector3(1,1,1);
							curRankObj.transform.position=new Vector3(0,6.3f,-1);
							Animation curRankAni=curRankObj.AddComponent<Animation>();
							curRankAni.AddClip(evaluateClip3,"EvaluateClip");
							curRankAni.Play("EvaluateClip");
						}
					}
				}
				
				
				
				AddCharEff(SelectPlayerInit.curPlayerCar,curCharacter);
				//角色播放动画
				if (isWin) {
					
					
					// The win clip is looped so the character keeps celebrating.
					curCharacter.animation[curAni[1]].wrapMode =WrapMode.Loop;
					curCharacter.animation.Play(curAni[1]);
					
					// The reward cards wait for the evaluation clip to stop; see the checks below.
					if (isFirstWin) {
						isPlayRewardTip=true;
					}
					if (isRepeatReward) {
						isPlayRepeatReward=true;
					}
					//播放音效
					ac.GetSource("Eff1").PlayOneShot(audioClips[0]);
				}else {
					if (SelectPlayerInit.curPlayerCar==0) {
						curCharacter.animation.Play(curAni[2]);
					}else if (SelectPlayerInit.curPlayerCar==1) {
						curCharacter.animation.Play(curAni[2]);
					}else if (SelectPlayerInit.curPlayerCar==2) {
						curCharacter.animation.Play(curAni[2]);
						// Only the boss chains a second lose clip; see the isBossPlayAni2 check
						// below.
						isBossPlayAni2=true;
					}
					//播放音效
					ac.GetSource("Eff1").PlayOneShot(audioClips[1]);
				}
				// The end buttons stay off while a reward card or post-level guide tip is pending;
				// otherwise they are enabled here.
				if(isFirstWin||isRepeatReward||isSureGuideLevel){
					endEvent.isBtnEffective=false;
				}else {
					endEvent.isBtnEffective=true;
				}
				isPlayEvaluate=false;
			}
		}
		// Runs every frame once Update is open; it only counts time while a challenge frame
		// exists.
		DestroyChallengeTipFrame();
		if (isBossPlayAni2) {
			// Once the first lose clip stops, the boss switches to its fourth clip.
			if (!curCharacter.animation.IsPlaying(curAni[2])) {
				curCharacter.animation.Play(curAni[3]);
			}
		}
		if (isPlayRewardTip) {
			// curEvaluateObj exists only in level mode, and these flags are only set after
			// OpenLevel, which also runs only in level mode. The card opens and the buttons are
			// re-enabled once the evaluation clip stops.
			if (!curEvaluateObj.animation.IsPlaying("evaluateClip")) {
				CreateRewardTip(endEvent);
				isPlayRewardTip=false;
				endEvent.isBtnEffective=true;
			}
		}
		if (isPlayRepeatReward) {
			if (!curEvaluateObj.animation.IsPlaying("evaluateClip")) {
				CreateRepeatReward(endEvent);
				isPlayRepeatReward=false;
				endEvent.isBtnEffective=true;
			}
		}
		
		
		
		
		// First stage. With zero stars the panel starts at once; otherwise it waits for the last
		// star's clip. Example: starCount 2 polls curStars[1] for EndStar2.
		if (isPlayPanel) {
			if (starCount==0) {
				endPanel.animation.Play("EndPanel");
				isPlayEvaluate=true;
				if (isNewRecord) {
					Instantiate(endNewRecord);
				}
				isPlayPanel=false;
			}else {
				if (!curStars[starCount-1].animation.IsPlaying("EndStar"+starCount)) {
					endPanel.animation.Play("EndPanel");
					isPlayEvaluate=true;
					if (isNewRecord) {
						Instantiate(endNewRecord);
					}
					isPlayPanel=false;
				}
			}
		}
	}
	/// <summary>
	/// id is the character index. Character 0 gets a mouth effect on a win (charEffs[1]); on a loss
	/// it gets charEffs[2] at the mouth plus charEffs[0] 30 units above the foot. Character 1 gets
	/// only the foot effect on a loss. Character 2 gets charEffs[3] at the mouth on a win and the
	/// foot effect on a loss.
	/// </summary>
	private void AddCharEff(int id,GameObject obj){
		switch (id) {
		case 0:
			if (isWin) {
					GameObject tempObj1=(GameObject)Instantiate(charEffs[1]);
					tempObj1.transform.position=GetEmilyEffMouth(obj).transform.position;
					tempObj1.transform.parent=GetEmilyEffMouth(obj).transform;
			}else {
					GameObject tempObj1=(GameObject)Instantiate(charEffs[2]);
					tempObj1.transform.position=GetEmilyEffMouth(obj).transform.position;
					tempObj1.transform.parent=GetEmilyEffMouth(obj).transform;
					GameObject tempObj2=(GameObject)Instantiate(charEffs[0]);
					tempObj2.transform.position=GetEffectFoot(obj).transform.position+new Vector3(0,30,0);
					tempObj2.transform.parent=GetEffectFoot(obj).transform;
									
			}
		break;
		case 1:
			if (isWin) {
					
			}else {
					GameObject tempObj2=(GameObject)Instantiate(charEffs[0]);
					tempObj2.transform.position=GetEffectFoot(obj).transform.position+new Vector3(0,30,0);
					tempObj2.transform.parent=GetEffectFoot(obj).transform;
			}
		break;
		case 2:
			if (isWin) {
					GameObject tempObj1=(GameObject)Instantiate(charEffs[3]);
					tempObj1.transform.position=GetEmilyEffMouth(obj).transform.position;
					tempObj1.transform.parent=GetEmilyEffMouth(obj).transform;
			}else {
					GameObject tempObj2=(GameObject)Instantiate(charEffs[0]);
					tempObj2.transform.position=GetEffectFoot(obj).transform.position+new Vector3(0,30,0);
					tempObj2.transform.parent=GetEffectFoot(obj).transform;
			}
		break;
		case 3:
			break;
		}
	}
	private GameObject GetEffectFoot(GameObject obj){
		// EFF_Foot must be a direct child of the character root.
		return obj.transform.FindChild("EFF_Foot").gameObject;
	}
	
	private GameObject GetEmilyEffMouth(GameObject obj){
		// Walks a fixed bone chain down to EFF_Mouth. Every character prefab that reaches a mouth
		// effect (indices 0 and 2) needs this exact hierarchy.
		return obj.transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 Head").FindChild("EFF_Mouth").gameObject;
	}
	
	
	
	private void CreateChallengeTipFrame(){
		// Builds the frame only when none exists. Example: PhotoId 12 loads
		// UI/Ranking/Heads/Head12, while any PhotoId above 40 loads Head100.
		if (curChallengeTipFrame==null) {
			if (StaticInfo.CurrentRank!=null) {
				curChallengeTipFrame=(GameObject)Instantiate(challengeTipFrame);
				curChallengeTipFrame.transform.position=new Vector3(0,0,-2);
				GameObject tempObj=curChallengeTipFrame.transform.GetChild(0).gameObject;
				int id=StaticInfo.CurrentRank.PhotoId;
					if (id>40) {
						id=100;
					}
				GameObject headObj=(GameObject)Instantiate(Resources.Load("UI/Ranking/Heads/Head"+id));
				headObj.transform.position=tempObj.transform.position+new Vector3(7,0.3f,-2);
				headObj.transform.parent=tempObj.transform;
				if (isWin) {
					GameObject curObj=(GameObject)Instantiate(challengeSucceed);
					curObj.transform.parent=tempObj.transform;
				}else {
					GameObject curObj=(GameObject)Instantiate(challengeFail);
					curObj.transform.parent=tempObj.transform;
				}
			}
			
			// Clearing the rank, even when it was already null, makes the rank check in Update
			// fail on later frames, so the frame is built at most once per result screen.
			StaticInfo.CurrentRank=null;
		}
	}
	/// <summary>
	/// Counts time only while a challenge frame exists and destroys the frame once the count
	/// reaches 3.
	/// </summary>
	private void DestroyChallengeTipFrame(){
		if (curChallengeTipFrame!=null) {
			challengeTipTime+=Time.deltaTime;
			// The challenge frame is removed 3 seconds after it appears. challengeTipTime is never reset, so
			// only the first frame gets the full 3 seconds.
			if (challengeTipTime>=3) {
				Destroy(curChallengeTipFrame);
				curChallengeTipFrame=null;
			}
		}
	}
	
	
	/// <summary>
	/// new:
	/// 解锁关卡
	/// 保存星级评价信息
	/// </summary>
	private void OpenLevel(){
		// Called only from Start after a Profile null check, so the profile accesses here rely on
		// that. On map 0, reaching level 3 or later turns on isShowMarketingAndChallenge.
		int levelIdTemp=SelectLevelInit.levelId;
		int mapTypeIdTemp1=SelectMapInit.mapTypeId;
		if (mapTypeIdTemp1==0) {
			if (levelIdTemp>=3) {
				StaticInfo.Profile.isShowMarketingAndChallenge=true;
			}
		}
		// The first-clear reward is consumed only by a three-star result. After that, a three-star
		// result earns a repeat reward only when randShowReward equals this level id.
		if(SelectLevelInit.levelFirstReward[mapTypeIdTemp1,levelIdTemp]){
			if(starCount>=3){
				isFirstWin=true;
				SelectLevelInit.levelFirstReward[mapTypeIdTemp1,levelIdTemp]=false;
			}
		}else {
			if (starCount>=3) {
				if (SelectLevelInit.randShowReward==levelIdTemp) {
					isRepeatReward=true;
				}
			}
		}
		// Keeps the best star count; a worse run never lowers it.
		if (SelectLevelInit.levelStar[mapTypeIdTemp1,levelIdTemp]<starCount) {
			SelectLevelInit.levelStar[mapTypeIdTemp1,levelIdTemp]=starCount;
		}
		// Totals are recomputed, then for each of the three maps InitLevelStar(i) refreshes
		// curAllStarCount. Meeting levelNeedStar[i] unlocks map i and its level 0.
		SelectLevelInit.ResetLevelStarVelue();
		for (int i=0;i<3;i++) {
			SelectLevelInit.InitLevelStar(i);
			if (SelectLevelInit.curAllStarCount>=SelectLevelInit.levelNeedStar[i]) {
				if (i<3) {
					SelectMapInit.isLock[i]=false;
					SelectLevelInit.levelLock[i,0]=false;
				}else {
					
				}
				
			}
		}
		isEnoughStarOpenLevel=true;
		// Next level index. Levels 7 and above return here, before the level arrays are assigned
		// back to the profile below.
		int levelId=levelIdTemp+1;
		if (levelId>=8) {
			return;
		}else {
			
			if (levelId>=16) {
				levelId=0;
				if (SelectLevelInit.curAllStarCount>=SelectLevelInit.levelNeedStar[SelectMapInit.mapTypeId+1]) {
					isEnoughStarOpenLevel=true;
				}else {
					isEnoughStarOpenLevel=false;
				}
			}
			// Level index 2 is unlocked only for buyers; any other next level unlocks directly.
			// Example: winning level 0 clears levelLock[map,1].
			if (levelId==2) {
				if (StaticInfo.Profile.isBuyGame) {
					SelectLevelInit.levelLock[mapTypeIdTemp1,levelId]=false;
				}else {
					
				}
			}else {
				SelectLevelInit.levelLock[mapTypeIdTemp1,levelId]=false;
			}
		}
		if (StaticInfo.Profile!=null) {
			StaticInfo.Profile.LevelLock=SelectLevelInit.levelLock;
			StaticInfo.Profile.StarCount=SelectLevelInit.levelStar;
			StaticInfo.Profile.levelFirstReward=SelectLevelInit.levelFirstReward;
		}
	}
	private void SaveData(){
		// Writes StaticInfo.Profile to storage through FileOperation.
		FileOperation.SaveProfile();
	}
	/// <summary>
	/// Sets up the next level for the next-level button. Example: map 1, level 15 gives 16, which
	/// wraps to level 0 of map 2, so SelectedLevelIndex is 0 + 2*16 = 32 and the scene is scene[2].
	/// </summary>
	public void NextLevelValuo(){
		int mapCount=3;
		int levelIdTemp=SelectLevelInit.levelId+1;
		int mapTypeId=SelectMapInit.mapTypeId;
		if (mapTypeId==0) {
			// Map 0 moving to level 1 uses a dedicated setup: scene SC2, level index 98 and the
			// second guide story. It returns before the general path.
			if (levelIdTemp==1) {
				SelectLevelInit.levelId=1;
				StaticInfo.SelectSC="SC2";
				StaticInfo.SelectedLevelIndex=98;
				StaticInfo.isGuideStory2=true;
				return;
			}
		}
		
		// Map 0 stops at level 8 and map 2 at level 16. Both only raise isTempLockNextTip and
		// change nothing else.
		if (levelIdTemp==8&&mapTypeId==0) {
			isTempLockNextTip=true;
			return;
		}
		if (levelIdTemp==16&&mapTypeId==2) {
			isTempLockNextTip=true;
			return;
		}
		if (!isEnoughStarOpenLevel) {
			return;
		}
		if (levelIdTemp>=16) {
			levelIdTemp=0;
		}
		// Crossing level 16 moves to the next map, wrapping after the third map back to map 0.
		if (levelIdTemp%16==0) {
			mapTypeId+=1;
			if (mapTypeId>=mapCount) {
				mapTypeId=0;
			}
		}
		
		SelectLevelInit.levelId=levelIdTemp;
		SelectMapInit.mapTypeId=mapTypeId;
		StaticInfo.SelectedLevelIndex=levelIdTemp+SelectMapInit.mapTypeId*16;
		StaticInfo.SelectSC= SelectMapInit.scene[SelectMapInit.mapTypeId];
		
	}
	/// <summary>
	/// Range(0,8) on ints gives 0 to 7. The outcomes are 500 or 3000 coins; 3 green, 3 red or 2
	/// blue gems; one of each of five gems; 1 yellow gem; or 2 rocket ejectors. The reward is
	/// granted when the card is built and saved at the end.
	/// </summary>
	public void CreateRepeatReward(MonoBehaviour re){
		if (curEndRewardShadow!=null) {
			return;
		}
		curEndRewardShadow=(GameObject)Instantiate(endRewardShadow);
		curEndRewardShadow.transform.position=new Vector3(0,0,0);
		UIButton curEndRewardShadowBtn=curEndRewardShadow.GetComponent<UIButton>();
		curEndRewardShadowBtn.scriptWithMethodToInvoke=re;
		curEndRewardShadowBtn.methodToInvoke="EZRewardTip";

		// The repeat card hides shadow children 0 and 2, like the single-card layout in
		// CreateRewardTip.
		curEndRewardShadow.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		curEndRewardShadow.transform.GetChild(2).gameObject.SetActiveRecursively(false);
		int id=UnityEngine.Random.Range(0,8);
		switch (id) {
		case 0:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,500,0);
			break;
		case 1:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3000,0);
			break;
		case 2:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,3,0);
			break;
		case 3:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,3,1);
			break;
		case 4:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,2,2);
			break;
		case 5:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,1,6);
			break;
		case 6:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,1,5);
			break;
		case 7:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),2,2,0);
			break;
		}
		UpdateMoneyFont();
		FileOperation.SaveProfile();
	}
	private IEnumerator Guide1Coroutine(){
		// After 2.2 seconds shows the 3000-coin guide card, turns off the double-jump and
		// first-guide flags, and saves.
		yield return new WaitForSeconds(2.2f);
		CreateGuideRewardTip(endEvent);
		StaticInfo.Profile.isOpenDoubleJump=false;

		StaticInfo.Profile.isGudie1=false;
		FileOperation.SaveProfile();
	}
	private IEnumerator Guide2Coroutine(){
		yield return new WaitForSeconds(2.2f);
		CreateGuideJFDRewardTip(endEvent);
	}
	private IEnumerator Guide3Coroutine(){
		yield return new WaitForSeconds(2f);
		
		
		// Gem counts are set to 6, not added to, before the tip and after the save.
		StaticInfo.Profile.BlackStone=6;
		StaticInfo.Profile.BlueStone=6;
		StaticInfo.Profile.RedStone=6;
		StaticInfo.Profile.YellowStone=6;
		StaticInfo.Profile.GreenStone=6;
		StaticInfo.Profile.PurpleStone=6;
		FileOperation.SaveProfile();
		CreateGuideTip(3);
	
	}
	/// <summary>
	/// The tip is placed at z -20 so it sits in front of the result screen. id picks the text, the
	/// EndEvent method name for the button and an optional icon 7.3 units above. Any id not listed
	/// keeps the prefab's text and sets no method.
	/// </summary>
	public void CreateGuideTip(int id){
		GameObject gameObj=(GameObject)Instantiate(guideTip);
		gameObj.name="EndGuideTip";
		gameObj.transform.position=new Vector3(0,0,-20);
		
		GameObject tempObj=gameObj.transform.GetChild(0).gameObject;
		
		GameObject endGuideFontObj=tempObj.transform.FindChild("EndGuideFont").gameObject;
		SpriteText endGuideFont=endGuideFontObj.GetComponent<SpriteText>();
		
		GameObject endGuideBtnObj=tempObj.transform.FindChild("EndGuideBtn").gameObject;
		UIButton endGuideBtn=endGuideBtnObj.GetComponent<UIButton>();
		endGuideBtn.scriptWithMethodToInvoke=endEvent;
		
		/// <summary>
		/// guidelanguage 引导关卡后奖励卡文字
		/// </summary>
		GameObject iconObj=null;
		if (id==1) {
			endGuideFont.Text="哇！你已经掌握了末日生存的车技！亲，赶快来升级您的爱车！";
			endGuideBtn.methodToInvoke="EZGuideTip1";
		}else if (id==3) {
			endGuideFont.Text="哇！！！ 成功挑战，快去抽奖吧！";
			endGuideBtn.methodToInvoke="EZGuideTip3";
		}else if (id==4) {
			endGuideFont.Text="敬请期待";
			endGuideBtn.methodToInvoke="EZGuideTip4";
		}else if (id==5) {
			endGuideFont.Text="氮气回复太慢？ 来升级吧！下一关将会陨石满天！！";
			iconObj=(GameObject)Instantiate(Resources.Load("UI/EndCount/End_IconYunShi"));
			iconObj.transform.position=tempObj.transform.position+new Vector3(0,7.3f,-1);
			iconObj.transform.parent=tempObj.transform;
			endGuideBtn.methodToInvoke="EZGuideTip5";
		}else if (id==6) {
			endGuideFont.Text="下一关龙卷风将要来袭！减少飞天冷却时间，无视龙卷风追尾，体验飞翔的感觉！！";
			iconObj=(GameObject)Instantiate(Resources.Load("UI/EndCount/End_IconLJF"));
			iconObj.transform.position=tempObj.transform.position+new Vector3(0,7.3f,-1);
			iconObj.transform.parent=tempObj.transform;
			endGuideBtn.methodToInvoke="EZGuideTip6";
		}else if (id==7) {
			endGuideFont.Text="下一关地面发生剧烈变化补充火箭道具！化身神州X10号！ 再多的灾难也是浮云!";
			endGuideBtn.methodToInvoke="EZGuideTip7";
			iconObj=(GameObject)Instantiate(Resources.Load("UI/EndCount/End_IconDiXian"));
			iconObj.transform.position=tempObj.transform.position+new Vector3(0,7.3f,-1);
			iconObj.transform.parent=tempObj.transform;
		}else if (id==8) {
			endGuideFont.Text="还在为金币不足而烦恼？来马上变身高富帅！";
			endGuideBtn.methodToInvoke="EZGuideTip8";
			
		}else if (id==9) {
			// Tip 9 has no button: the tip shifts 10 units right, raises isShowFinger, and moves
			// the End_+ object to z -22 so it sits in front of the tip at -20.
			endGuideFont.Text="下一关建筑将会大批倒塌快去开启二段跳，利用斜坡体验强力的弹跳力!";
			endGuideBtn.gameObject.SetActiveRecursively(false);
			gameObj.transform.position+=new Vector3(10,0,0);
			
			iconObj=(GameObject)Instantiate(Resources.Load("UI/EndCount/End_IconDaoTa"));
			iconObj.transform.position=tempObj.transform.position+new Vector3(0,7.3f,-1);
			iconObj.transform.parent=tempObj.transform;
			
			isShowFinger=true;
			
			GameObject tempEndObj=GameObject.Find("End_+");
			tempEndObj.transform.position=new Vector3(tempEndObj.transform.position.x,tempEndObj.transform.position.y,-22);
			
			
		}else if (id==10) {
			endGuideFont.Text="恭喜您！   获得一次免费抽奖机会！";
			endGuideBtn.methodToInvoke="EZGuideTip10";
		}
		
	}
	
	
	/// <summary>
	/// The free build's map 0, level 1 path from Start shows tip 10 after 3.3 seconds.
	/// </summary>
	private IEnumerator IGuideInReward(){
		yield return new WaitForSeconds(3.3f);
		CreateGuideTip(10);
	}
	public bool IsShowFinger(){
		return isShowFinger;
	}
	
	/// <summary>
	/// The shadow sits at z 1, behind the card at z -2. The card is stored in curEndRewardTip, so
	/// DestroyEndRewardTip removes it along with the shadow.
	/// </summary>
	public void CreateGuideJFDRewardTip(MonoBehaviour re){
		if (curEndRewardShadow!=null) {
			return;
		}
		curEndRewardShadow=(GameObject)Instantiate(endRewardShadow);
		curEndRewardShadow.transform.position=new Vector3(0,0,1);
		curEndRewardShadow.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		curEndRewardShadow.transform.GetChild(2).gameObject.SetActiveRecursively(false);
		UIButton curEndRewardShadowBtn=curEndRewardShadow.GetComponent<UIButton>();
		curEndRewardShadowBtn.scriptWithMethodToInvoke=re;
		curEndRewardShadowBtn.methodToInvoke="EZGuideJFDRewardTip";
		
		curEndRewardTip=(GameObject)Instantiate(guideRewardTip);
		curEndRewardTip.transform.position=new Vector3(0,0,-2);
	}
	public void CreateGuideJFDRewardTip2(){
		// This popup is not kept in any field, so DestroyEndRewardTip does not remove it. Its Yes
		// and No buttons call EZGuideJFDBuyYes and EZGuideJFDBuyNo on endEvent.
		GameObject tempObj=(GameObject)GameObject.Instantiate(guideRewardTip2);
		
		GameObject curEZTip=tempObj.transform.FindChild("Select_BuyTip").gameObject;
		GameObject curEZTip1=curEZTip.transform.FindChild("Select_BuyLanguageGuide").gameObject;
		SpriteText curSpriteText1=curEZTip1.GetComponent<SpriteText>();
		curSpriteText1.Text="不错！不过这只是开始！ 20多种各式天灾机关在等着您的挑战!你敢接受挑战吗？";
		GameObject curEZTip2=curEZTip.transform.FindChild("Select_BuyLanguage").gameObject;
		SpriteText curSpriteText2=curEZTip2.GetComponent<SpriteText>();
		curSpriteText2.Text="";
		
		
		GameObject yesBtn=curEZTip.transform.FindChild("Select_Yes").gameObject;
		UIButton yesBtnLn=yesBtn.GetComponent<UIButton>();
		yesBtnLn.scriptWithMethodToInvoke=endEvent;
		yesBtnLn.methodToInvoke="EZGuideJFDBuyYes";

		GameObject noBtn=curEZTip.transform.FindChild("Select_No").gameObject;
		UIButton noBtnLn=noBtn.GetComponent<UIButton>();
		noBtnLn.scriptWithMethodToInvoke=endEvent;
		noBtnLn.methodToInvoke="EZGuideJFDBuyNo";
	}
	
	/// <summary>
	/// Grants and shows 3000 coins. The card's EndFont is moved to y -8, slightly in front of the
	/// card, and EndFontHD is hidden. Without a profile only the shadow is created. Nothing is
	/// saved here; Guide1Coroutine saves afterwards.
	/// </summary>
	public void CreateGuideRewardTip(MonoBehaviour re){
		if (curEndRewardShadow!=null) {
			return;
		}
		curEndRewardShadow=(GameObject)Instantiate(endRewardShadow);
		curEndRewardShadow.transform.position=new Vector3(0,0,0);
		curEndRewardShadow.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		curEndRewardShadow.transform.GetChild(2).gameObject.SetActiveRecursively(false);
		UIButton curEndRewardShadowBtn=curEndRewardShadow.GetComponent<UIButton>();
		curEndRewardShadowBtn.scriptWithMethodToInvoke=re;
		curEndRewardShadowBtn.methodToInvoke="EZGuideRewardTip";
		if (StaticInfo.Profile!=null) {
			/// 引导卡
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3000,0);
			GameObject tempObj=curEndRewardTip.transform.FindChild("EndFont").gameObject;
			tempObj.transform.position=new Vector3(0,-8,curEndRewardTip.transform.position.z-0.3f);
			curEndRewardTip.transform.FindChild("EndFontHD").gameObject.SetActiveRecursively(false);
		}
		
		UpdateMoneyFont();
	}
	
	public void CreateGuideLevel(){
		int mapTypeId=SelectMapInit.mapTypeId;
		int levelId=SelectLevelInit.levelId;
			// Map 0 only. Level 2 shows tip 9, 4 shows tip 6, 5 shows tip 5, 7 shows tip 7 and 9
			// shows tip 8, each only while its profile guide flag is still set.
			if (mapTypeId==0) {
				switch (levelId) {
				case 2:
					if (StaticInfo.Profile.isGuideBuyJump) {
						CreateGuideTip(9);
						isSureGuideLevel = true;
					}
					break;
				case 4:
					if (StaticInfo.Profile.isGuideBuyFly) {
						CreateGuideTip(6);
						isSureGuideLevel = true;
					}
					break;
				case 5:
					if (StaticInfo.Profile.isGuideUpgrade) {
						CreateGuideTip(5);
						isSureGuideLevel = true;
					}
					break;
				case 7:
					if (StaticInfo.Profile.isGuideBuyRocket) {
						CreateGuideTip(7);
						isSureGuideLevel = true;
					}
					break;
				case 9:
					if (StaticInfo.Profile.isGuideBuyMoney) {
						CreateGuideTip(8);
						isSureGuideLevel = true;
					}
					break;
					
				}
			}
		
	}
	
	public IEnumerator ICreateGuideLevel(){
		// Runs 2 seconds after Start.
		yield return new WaitForSeconds(2f);
		CreateGuideLevel();
	
	}
	
	
	
	/// <summary> 
	/// 奖励引导卡提示
	/// </summary>
	public void CreateRewardTip(MonoBehaviour re){
		if (curEndRewardShadow!=null) {
			return;
		}
		int levelId=SelectLevelInit.levelId;
		int mapTypeId=SelectMapInit.mapTypeId;
		// Map 0, levels 0 and 1 return without a card, although the Update caller still clears its
		// flag and enables the buttons.
		if (mapTypeId==0) {
			if (levelId==0) {
				return;
			}else if (levelId==1) {
				return;
			}
		}
		
		curEndRewardShadow=(GameObject)Instantiate(endRewardShadow);
		curEndRewardShadow.transform.position=new Vector3(0,0,0);
		// In the SC tables, odd levels grant two cards at x -15 and +15 and even levels one
		// centred card. The shadow's children are toggled to match.
		if (levelId%2==1) {
			curEndRewardShadow.transform.GetChild(1).gameObject.SetActiveRecursively(false);
		}else {
			curEndRewardShadow.transform.GetChild(0).gameObject.SetActiveRecursively(false);
			curEndRewardShadow.transform.GetChild(2).gameObject.SetActiveRecursively(false);
		}
		UIButton curEndRewardShadowBtn=curEndRewardShadow.GetComponent<UIButton>();
		curEndRewardShadowBtn.scriptWithMethodToInvoke=re;
		curEndRewardShadowBtn.methodToInvoke="EZRewardTip";
		// Maps 3 to 7 get the shadow but no card.
		switch (mapTypeId) {
		case 0:
			SC1Reward(levelId);
			break;
		case 1:
			SC2Reward(levelId);
			break;
		case 2:
			SC3Reward(levelId);
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			break;
		}
		UpdateMoneyFont();
		FileOperation.SaveProfile();
	}
	/// <summary>
	/// 销毁奖励卡
	/// </summary>
	public void DestroyEndRewardTip(){
		// The cards are destroyed only while a shadow exists; both card fields are cleared so the
		// builders can run again.
		if (curEndRewardShadow!=null) {
			Destroy(curEndRewardShadow);
			curEndRewardShadow=null;
			if(curEndRewardTip!=null){
				Destroy(curEndRewardTip);
				curEndRewardTip=null;
			}
			if(curEndRewardTip2!=null){
				Destroy(curEndRewardTip2);
				curEndRewardTip2=null;
			}
		}
	}

	/// <summary>
	/// The reward is added to the profile here, at the moment the card is built, not when the
	/// player dismisses it. type 0 adds coins, type 1 adds gems chosen by gemType, type 2 adds
	/// rocket ejectors. With no profile the card shows its default text and grants nothing.
	/// </summary>
	private GameObject CreateRewardTipOne(GameObject curERT,Vector3 pos,int type,int count,int gemType){
		// Every call creates a new card, whatever curERT held. The old object is neither reused
		// nor destroyed.
		curERT=(GameObject)Instantiate(endRewardTip);
		curERT.transform.position=pos;
		SpriteText spriteText=curERT.transform.FindChild("EndFont").GetComponent<SpriteText>();
		if (StaticInfo.Profile!=null) {
			// Coin cards keep End_Money, gem cards keep End_Gem and rocket cards keep End_Fly; the
			// other two icons are hidden.
			if (type==0) {
				StaticInfo.Profile.Coins+=count;
				spriteText.Text="金币+"+count;
				curERT.transform.FindChild("End_Gem").gameObject.SetActiveRecursively(false);
				curERT.transform.FindChild("End_Fly").gameObject.SetActiveRecursively(false);
			}else if (type==1) {
				if (gemType==0) {
					StaticInfo.Profile.GreenStone+=count;
					spriteText.Text="绿宝石x"+count;
				}else if (gemType==1) {
					StaticInfo.Profile.RedStone+=count;
					spriteText.Text="红宝石x"+count;
				}else if (gemType==2) {
					StaticInfo.Profile.BlueStone+=count;
					spriteText.Text="蓝宝石x"+count;
				}else if (gemType==3) {
					StaticInfo.Profile.BlackStone+=count;
					spriteText.Text="黑宝石x"+count;
				}else if (gemType==4) {
					StaticInfo.Profile.PurpleStone+=count;
					spriteText.Text="紫宝石x"+count;
				}else if (gemType==5) {
					StaticInfo.Profile.YellowStone+=count;
					spriteText.Text="黄宝石x"+count;
				}else if (gemType==6) {
					// gemType 6 adds count to five gem kinds but not yellow, and its label is
					// fixed text whatever count is.
					StaticInfo.Profile.GreenStone+=count;
					StaticInfo.Profile.RedStone+=count;
					StaticInfo.Profile.BlueStone+=count;
					StaticInfo.Profile.BlackStone+=count;
					StaticInfo.Profile.PurpleStone+=count;
					spriteText.Text="宝石各x1";
				}
				curERT.transform.FindChild("End_Fly").gameObject.SetActiveRecursively(false);
				curERT.transform.FindChild("End_Money").gameObject.SetActiveRecursively(false);
			}else if (type==2) {
				StaticInfo.Profile.FlyEjectorCount+=count;
				spriteText.Text="火箭喷射器x"+count;
				curERT.transform.FindChild("End_Gem").gameObject.SetActiveRecursively(false);
				curERT.transform.FindChild("End_Money").gameObject.SetActiveRecursively(false);
			}
		}
		return curERT;
	}
	
	//SC1:0
	private void SC1Reward(int level){
		// Map 0 rewards by level. Example: level 5 gives 1300 coins at x -15 and 1 blue gem
		// (gemType 2) at x 15. The level 0 and 1 entries are not reached through CreateRewardTip,
		// which returns first for those levels.
		switch (level) {
		case 0:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,300,0);
			break;
		case 1:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),2,3,0);
			break;
		case 2:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,700,0);
			break;
		case 3:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,900,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);
			break;
		case 4:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1100,0);
			break;
		case 5:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,1300,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,2);
			break;
		case 6:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1500,0);
			break;
		case 7:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,1700,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);
			break;
		case 8:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1000,0);
			break;
		case 9:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,1200,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,0);
			break;
		case 10:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1400,0);
			break;
		case 11:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,1600,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);
			break;
		case 12:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1800,0);
			break;
		case 13:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2000,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,2);
			break;
		case 14:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2200,0);
			break;
		case 15:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2400,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);
			break;
		}
	}
	//SC2:1
	private void SC2Reward(int level){
		// Map 1 rewards by level. Example: level 3 gives 2500 coins and 1 rocket ejector.
		switch (level) {
		case 0:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1900,0);
			break;
		case 1:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2100,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,1);
			break;
		case 2:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2300,0);
			break;
		case 3:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2500,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);
			break;
		case 4:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2700,0);
			break;
		case 5:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2900,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,3);
			break;
		case 6:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3100,0);
			break;
		case 7:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,3300,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);
			break;
		case 8:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2000,0);
			break;
		case 9:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2200,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,0);
			break;
		case 10:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2400,0);
			break;
		case 11:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2600,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);
			break;
		case 12:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2800,0);
			break;
		case 13:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,3000,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,2);
			break;
		case 14:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3200,0);
			break;
		case 15:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,3000,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);
			break;
		}
	}
	//SC3:2
	private void SC3Reward(int level){
		// Map 2 rewards by level. Example: level 1 gives 3700 coins and 1 purple gem (gemType 4).
		switch (level) {
		case 0:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3500,0);
			break;
		case 1:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,3700,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,4);
			break;
		case 2:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4100,0);
			break;
		case 3:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,4300,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);
			break;
		case 4:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4500,0);
			break;
		case 5:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,4700,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);
			break;
		case 6:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4900,0);
			break;
		case 7:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,5100,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);
			break;
		case 8:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4000,0);
			break;
		case 9:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,4200,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,0);
			break;
		case 10:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4400,0);
			break;
		case 11:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,4200,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);
			break;
		case 12:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4800,0);
			break;
		case 13:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,5000,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,2);
			break;
		case 14:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,5200,0);
			break;
		case 15:
			curEndRewardTip=CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,5400,0);
			curEndRewardTip2=CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);
			break;
		}
	}
	
	
	public void CreateEndLoading(){
		// Creates the spinner only if none exists, so repeated calls never stack spinners.
		if (curEndLoading==null) {
			curEndLoading=(GameObject)Instantiate(endLoading);
			curEndLoading.transform.position=new Vector3(0,0,0);
		}
	}
	public void DestroyEndLoading(){
		if (curEndLoading!=null) {
			Destroy(curEndLoading);
			curEndLoading=null;
		}
	}
	
	
}
