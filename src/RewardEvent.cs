/*
 * Runs a three-reel gem slot machine reward screen. A spin starts from key A or a tilt gesture.
 * With a profile present, each spin is charged from a price table indexed by
 * RewardInit.curRewardCount. When all reels stop, FixedUpdate checks whether the player owns the
 * three gems shown. On a match it takes the gems, flies copies toward the reel objects and then
 * creates a treasure; on a miss it shows a buy tip. Opening the treasure clears the round flags so
 * the next spin can begin. Button handlers with the EZ prefix also cover the guided first reward,
 * returning to other screens and the exit dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardEvent : MonoBehaviour {
	
	public Camera rayCamera;
	public StoryLogic storyLogic;
	public JFDEffectShow JFDShow;

	public RewardInit init;
	public SlotMachineAni slotMachineAni1;
	public SlotMachineAni slotMachineAni2;
	public SlotMachineAni slotMachineAni3;

	/// <summary>
	/// The names of these objects tell which gem each reel shows, through GetDetectionGemIndex.
	/// Their positions are where the flying gem copies end.
	/// </summary>
	public GameObject changeNameCollide1;
	public GameObject changeNameCollide2;
	public GameObject changeNameCollide3;
	/// <summary>
	/// Indexed by the gem index 0 to 5 from GetDetectionGemIndex. Entries are cloned as flying
	/// copies on a match and animated on a miss.
	/// </summary>
	public GameObject[] moveGems;
	
	/// <summary>
	/// True from a paid spin until a miss or until EZTreasureOpen. It arms the check in FixedUpdate
	/// and blocks new spins and the exit dialog.
	/// </summary>
	private bool isDetectionReward = false;
	/// <summary>
	/// Set once all three gems match. It stops the ownership check from running again until
	/// EZTreasureOpen clears it.
	/// </summary>
	public bool isGemMove = false;
	
	private int detectionGem1Id = 0;
	private int detectionGem2Id = 0;
	private int detectionGem3Id = 0;
	private bool isGem1Sure = false;
	private bool isGem2Sure = false;
	private bool isGem3Sure = false;
	
	/// <summary>
	/// Offset from each reel object to its flying copy, taken when the copy is made. Its reversed
	/// direction is the copy's path.
	/// </summary>
	private Vector3 gem1NormalizePos = Vector3.zero;
	private Vector3 gem2NormalizePos = Vector3.zero;
	private Vector3 gem3NormalizePos = Vector3.zero;
	private GameObject tempGem1;
	private GameObject tempGem2;
	private GameObject tempGem3;
	
	/// <summary>
	/// Keeps init.CreateTreasure to one call per round, because isGemMove stays true after the
	/// copies are gone.
	/// </summary>
	private bool isCreateTreasure = false;
	
	private GameObject acObj;
	public AudioControlUI ac;

	private float rollTickTime = 0;
	/// <summary>
	/// Tilt gesture state: isKeepTime opens a window and accelerationTime measures how long it has
	/// been open.
	/// </summary>
	private float accelerationTime = 0;
	private bool isKeepTime = false;

	private GameObject curJFDTip;

	public GameObject exitGame;
	private GameObject curExitGame;
	
	// Use this for initialization
	void Start () 
	{
		// Reuses an AudioControlUI kept from an earlier scene if one exists by that name.
		// Otherwise it creates one that survives scene loads, so only one exists while this lookup
		// finds it.
		acObj=GameObject.Find("AudioControlUI");
		if(acObj == null)
		{
			acObj=(GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name="AudioControlUI";
			acObj.transform.position=new Vector3(0, 0, -10);
			DontDestroyOnLoad(acObj);
		}
		ac=acObj.GetComponent<AudioControlUI>();
		ac.Init("BMG2");
		ac.Play("BMG2");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Key A starts a spin the same way the tilt gesture in FixedUpdate does.
		// BeginSlotMachineRoll ignores it while a round is running.
		if(Input.GetKeyDown(KeyCode.A))
		{
			BeginSlotMachineRoll();
			rollTickTime=0.5f;
		}
		
		// On Android the back key returns to the garage, unless init is showing a guide tip.
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if(init.curGuideTip!=null)
					return;
				EZReturn();
				
			}
		}
	}
	
	/// <summary>
	/// Tilt gesture: acceleration.x below -0.7 opens a 0.5 s window, and x reaching 0.1 or more
	/// inside it starts a spin. For example, tilting to -0.8 and back to 0.2 within 0.5 s spins.
	/// Staying at -0.8 keeps the window open, and it closes once the timer passes 0.5.
	/// </summary>
	void FixedUpdate(){
        Vector3 acceleration = Input.acceleration;
        if(acceleration.x<-0.7f){
            isKeepTime = true;
        }
        
        if(isKeepTime){
            accelerationTime+=Time.deltaTime;
            if(acceleration.x>=0.1f){
                BeginSlotMachineRoll();
                rollTickTime=0.5f;
            }
            if(accelerationTime>0.5f){
                accelerationTime = 0;
                isKeepTime = false;
            }
        }
        
        // While all three reels are stopped and no gems fly, this block checks every pass whether the
        // player owns the gems shown. Each matched gem is taken from the count before the next reel is
        // checked, so a gem shown on two reels needs two owned. For example, with gemsCount[2] at
        // 1 and two reels showing index 2, the first check drops it to 0 and the second check
        // fails.
        if(isDetectionReward)
        {
			// This ticks a sound every 0.5 s while reel 3 spins. A spin sets rollTickTime to 0.5, so the
			// first tick plays on the first pass.
			if(slotMachineAni3.isBeginRoll)
			{
				rollTickTime+=Time.deltaTime;
				if(rollTickTime>=0.5f)
				{
					ac.GetSource("Eff3").PlayOneShot(init.audioClips[0]);
					rollTickTime=0;
				}
			}
            
            if(slotMachineAni1.isBeginRoll == false && slotMachineAni2.isBeginRoll == false && slotMachineAni3.isBeginRoll == false && !isGemMove)
            {
                // GetDetectionGemIndex gives -1 for an unknown name, and that value is used as an index
                // into gemsCount.
                detectionGem1Id = GetDetectionGemIndex(changeNameCollide1);
                if(RewardInit.gemsCount [detectionGem1Id] >0)
                {
                    isGem1Sure = true;
					RewardInit.gemsCount [detectionGem1Id]--;
                }
                else
                {
                    // On a miss, this plays RewardGem on a reel gem and on the missing gem in
                    // moveGems. Clearing isDetectionReward ends the round, so the next spin is
                    // allowed.
                    slotMachineAni2.moveGems[slotMachineAni2.isSureId].animation.Play("RewardGem");
                    moveGems[detectionGem1Id].animation.Play("RewardGem");
                    isGem1Sure = false;
                    isDetectionReward = false;
                    // curRewardCount was already advanced by the spin, so the price shown is that
                    // of the next spin.
                    init.CreateBuyTip(RewardInit.rewardUseMoney [RewardInit.curRewardCount],false);
					init.ResetRewardFont();
                }
                detectionGem2Id = GetDetectionGemIndex(changeNameCollide2);
                if(RewardInit.gemsCount [detectionGem2Id] >0)
                {
                    isGem2Sure = true;
                    RewardInit.gemsCount [detectionGem2Id]--;
                }
                else
                {
                    slotMachineAni1.moveGems[slotMachineAni1.isSureId].animation.Play("RewardGem");
                    moveGems[detectionGem2Id].animation.Play("RewardGem");
                    isGem2Sure = false;
                    isDetectionReward = false;
                    init.CreateBuyTip(RewardInit.rewardUseMoney [RewardInit.curRewardCount],false);
					init.ResetRewardFont();
                }
                detectionGem3Id = GetDetectionGemIndex(changeNameCollide3);
                if(RewardInit.gemsCount [detectionGem3Id] >0)
                {
                    isGem3Sure = true;
                    RewardInit.gemsCount [detectionGem3Id]--;
                }
                else
                {
                    slotMachineAni3.moveGems[slotMachineAni3.isSureId].animation.Play("RewardGem");
                    moveGems[detectionGem3Id].animation.Play("RewardGem");
                    isGem3Sure = false;
                    isDetectionReward = false;
                    init.CreateBuyTip(RewardInit.rewardUseMoney [RewardInit.curRewardCount],false);
					init.ResetRewardFont();
                }
                // The counts taken during the check are given back here, so checking alone never
                // changes gemsCount. For example, with gemsCount[2] at 2 and two reels on index 2,
                // the check goes 2, 1, 0, then this restores 2, and the real deduction below
                // leaves 0.
                if(isGem1Sure)
                    RewardInit.gemsCount [detectionGem1Id]++;
                if(isGem2Sure)
                    RewardInit.gemsCount [detectionGem2Id]++;
                if(isGem3Sure)
                    RewardInit.gemsCount [detectionGem3Id]++;
            }
			
			// Runs once per round, since isGemMove becomes true. Copies of the three matched gems
			// start where the originals sit, and the owned counts drop by one per reel.
			if(isGem1Sure&&isGem2Sure&&isGem3Sure && !isGemMove)
			{
				tempGem1=(GameObject)Instantiate(moveGems[detectionGem1Id]);
				tempGem1.transform.position = moveGems[detectionGem1Id].transform.position;
				tempGem2=(GameObject)Instantiate(moveGems[detectionGem2Id]);
				tempGem2.transform.position = moveGems[detectionGem2Id].transform.position;
				tempGem3=(GameObject)Instantiate(moveGems[detectionGem3Id]);
				tempGem3.transform.position = moveGems[detectionGem3Id].transform.position;
				RewardInit.gemsCount [detectionGem1Id]--;
				RewardInit.gemsCount [detectionGem2Id]--;
				RewardInit.gemsCount [detectionGem3Id]--;
				
				init.UpdateGemNum();
				init.SetGemCount();
				gem1NormalizePos = tempGem1.transform.position - changeNameCollide1.transform.position;
				gem2NormalizePos = tempGem2.transform.position - changeNameCollide2.transform.position;
				gem3NormalizePos = tempGem3.transform.position - changeNameCollide3.transform.position;
				isGemMove = true;
				ac.GetSource ("Eff2").PlayOneShot(init.audioClips[1]);
			}
			if(isGemMove)
			{
				if(tempGem1 != null)
				{
					// Each physics step moves the copy 0.5 units back along its stored offset,
					// toward its reel object.
					tempGem1.transform.Translate(gem1NormalizePos.normalized *-0.5f);
					// A copy is destroyed once it is within 1.5 units of its target. Destroy takes
					// effect at the end of the frame, after which the null checks here see it as
					// gone.
					if(Vector3.Distance(tempGem1.transform.position,changeNameCollide1.transform.position)<1.5f && Vector3.Distance(tempGem1.transform.position,changeNameCollide1.transform.position)>-1.5f)
					{
						Destroy(tempGem1);
					}
				}
				if(tempGem2 != null)
				{
					tempGem2.transform.Translate(gem2NormalizePos.normalized*-0.5f);
					if(Vector3.Distance(tempGem2.transform.position,changeNameCollide2.transform.position)<1.5f && Vector3.Distance(tempGem2.transform.position,changeNameCollide2.transform.position)>-1.5f)
					{
						Destroy(tempGem2);
					}
				}
				if(tempGem3 != null)
				{
					tempGem3.transform.Translate(gem3NormalizePos.normalized*-0.5f);
					if(Vector3.Distance(tempGem3.transform.position,changeNameCollide3.transform.position)<1.5f && Vector3.Distance(tempGem3.transform.position,changeNameCollide3.transform.position)>-1.5f)
					{
						Destroy(tempGem3);
					}
				}
				// Only after all three copies are gone do the treasure sound and
				// init.CreateTreasure run.
				if(tempGem1 == null && tempGem2 == null && tempGem3 == null && !isCreateTreasure)
				{
					ac.GetSource ("Eff2").PlayOneShot(init.audioClips[2]);
					init.CreateTreasure (this);
					isCreateTreasure = true;
				}
			}
        }
	}
	
	/// <summary>
	/// Does nothing while a profile exists that has not bought the game. Otherwise it swaps
	/// LeavePrefabs' current prefab for a fresh garage prefab.
	/// </summary>
	private void EZReturn()
	{
		if (StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
			return ;
		Resources.UnloadUnusedAssets();
		LeavePrefabs leavePrefabs=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(leavePrefabs.curPrefabs);
		GameObject tempObj=(GameObject)Instantiate(leavePrefabs.carGaragePrefabs);
		tempObj.name="CarGaragePrefabs";
		leavePrefabs.curPrefabs=tempObj;
		leavePrefabs.UIFixer(tempObj);
		ac.GetSource ("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	/// <summary>
	/// During the guided reward, the treasure only opens when curRewardCount is 1, and it then also
	/// shows JFDShow's first background. Outside the guide, or with no profile, it shows the reward
	/// tip and opens the treasure. The sound plays in every case.
	/// </summary>
	private void EZTreasure()
	{
		if(StaticInfo.Profile!=null){
			//玩家正在进行引导的时候
			if(StaticInfo.isGuideReward)
			{
				//如果是第一次开宝箱显示第二条提示
				if(RewardInit.curRewardCount == 1)
				{
					init.DestroyTreasure();
					init.CreateOpenTreasure(this);
					JFDShow.CreateJFDBG1();
				}
			}
			else
			{
				init.RewardTip();
				init.DestroyTreasure();
				init.CreateOpenTreasure(this);
			}
		}else{
			init.RewardTip();
			init.DestroyTreasure();
			init.CreateOpenTreasure(this);
		}
		ac.GetSource ("Eff1").PlayOneShot(init.audioClips[3]);
	}
    
    /// <summary>
    /// In the guided first reward this shows the JFD tip and keeps the open treasure. Otherwise it
    /// closes the treasure and clears every round flag, which lets BeginSlotMachineRoll accept a
    /// new spin.
    /// </summary>
    private void EZTreasureOpen()
	{
		if(StaticInfo.Profile != null && StaticInfo.isGuideReward && RewardInit.curRewardCount == 1)
		{
			CreateJFDTip();
			return ;
		}
		init.DestroyOpenTreasure();

		isCreateTreasure = false;
		isGem1Sure = false;
		isGem2Sure = false;
		isGem3Sure = false;
		isGemMove = false;
		isDetectionReward = false;
		init.ResetRewardFont();
		ac.GetSource ("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	//关闭开宝箱时调用这个方法，创建剧情提示与购买提示
	public void CreateJFDTip(){
        // Loads the buy tip prefab at z -15 and puts the guide text in its first label while
        // blanking the second. Its Yes and No buttons call EZJFDYes and EZJFDNo by method name.
        curJFDTip = (GameObject)Instantiate(Resources.Load("UI/SelectPlayer/Select_BuyTip"));
        curJFDTip.transform.position = new Vector3(0,0,-15);
		GameObject curObj = curJFDTip.transform.GetChild(0).gameObject;
		curObj.transform.FindChild("Select_BuyLanguageGuide").GetComponent<SpriteText>().Text = "不错！不过这只是开始！20多种各式天灾机关在等着您的挑战！你敢接受挑战吗？";
		curObj.transform.FindChild("Select_BuyLanguage").GetComponent<SpriteText>().Text = string.Empty;
		
		UIButton yes = curObj.transform.FindChild("Select_Yes").GetComponent<UIButton>();
		yes.scriptWithMethodToInvoke = this;
		yes.methodToInvoke = "EZJFDYes";
		UIButton no = curObj.transform.FindChild("Select_No").GetComponent<UIButton>();
		no.scriptWithMethodToInvoke = this;
		no.methodToInvoke = "EZJFDNo";
	}
	//JFD类给第一个宝箱
	private void EZJFDYes()
	{
		if(StaticInfo.Profile != null){
			StaticInfo.Profile.Coins += 10000;
			StaticInfo.Profile.RocketEjectorCount = 5;
			StaticInfo.Profile.curPlayerId = 1;
			SelectPlayerInit.curPlayerCar = 1;
			SelectPlayerInit.curSelectStrengthenCar = 1;
			SelectLevelInit.lastPlayerId = 1;
			SelectLevelInit.levelLock[0,2]=false;
			StaticInfo.Profile.LevelLock=SelectLevelInit.levelLock;
			RewardInit.curRewardCount = 0;
			StaticInfo.Profile.EveryDayRewardCount = 0;
            StaticInfo.Profile.isGudie3 = false;
			StaticInfo.Profile.isBuyGame = true;
			FileOperation.SaveProfile();
		
		}
		Destroy (curJFDTip);
		curJFDTip = null;
		init.DestroyOpenTreasure();
		init.DestroyTreasure();
        
		StaticInfo.isGuideReward=false;
		storyLogic.CreateStory3();
		init.LHJCamera.SetActiveRecursively(false);
	}
	//JFD类给不要宝箱
	private void EZJFDNo()
	{
		RewardInit.curRewardCount = 0;
		StaticInfo.Profile.EveryDayRewardCount = 0;
		FileOperation.SaveProfile();
		ResetGuideValue ();
		StaticInfo.isGuideReward=false;
		LeavePrefabs leavePrefabs=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(leavePrefabs.curPrefabs);
		GameObject tempObj=(GameObject)Instantiate(leavePrefabs.coverPrefabs);
		tempObj.name="CoverPrefabs";
		leavePrefabs.curPrefabs=tempObj;
		leavePrefabs.UIFixer(tempObj);
		ac.StopAll();
		Destroy (curJFDTip);
		curJFDTip = null;
		init.DestroyOpenTreasure();
		init.DestroyTreasure();
	}
	/// <summary>
	/// Only with a profile: each of the six stone counts goes back to 6, the game is marked not
	/// bought, and the profile is saved.
	/// </summary>
	private void ResetGuideValue(){
		if(StaticInfo.Profile != null){
			RewardInit.curRewardCount = 0;
			StaticInfo.Profile.EveryDayRewardCount = RewardInit.curRewardCount;
			StaticInfo.Profile.BlackStone = 6;
			StaticInfo.Profile.BlueStone = 6;
			StaticInfo.Profile.RedStone = 6;
			StaticInfo.Profile.YellowStone = 6;
			StaticInfo.Profile.GreenStone = 6;
			StaticInfo.Profile.PurpleStone = 6;
			StaticInfo.isGuideReward = false;
			StaticInfo.Profile.isBuyGame = false;
			FileOperation.SaveProfile();
		}
	}
	
	//触控监测
	private void TouchEvent()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		    foreach(Touch touch in Input.touches)
		    {
		        if(Input.touchCount >= 1)
		        {
		            if(Input.GetTouch(0).phase==TouchPhase.Began)
		            {
		                ClickDown(touch.position);
		            }
		            if(Input.GetTouch(0).phase==TouchPhase.Ended)
		            {
		                ClickUp(touch.position);
						ClickEndMove(touch.position);
		            }
		            if(Input.GetTouch(0).phase==TouchPhase.Moved)
		            {
		                ClickBeginMove(touch.position);
		                ClickMoved(touch.position);
		            }
		        }
		    }
		}
	}
	//单击事件
	private void ClickDown(Vector3 pos)
	{
        
	}
	//单击起来
	private void ClickUp(Vector3 pos)
	{
        
	}
	//开始滑动
	private void ClickBeginMove(Vector3 pos)
	{
        
	}
	//停止滑动
	private void ClickEndMove(Vector3 pos)
	{
        
	}
	
	//正在滑动
	private void ClickMoved(Vector3 pos)
	{
        
	}
	
	/// <summary>
	/// Same name-to-index order as GetDetectionGemIndex, for the gem objects without the Detection_
	/// prefix.
	/// </summary>
	private int ClickInGem(GameObject gem)
	{
		if(gem.name.Equals("Reward_Green"))
			return 0;
		if(gem.name.Equals("Reward_Red"))
			return 1;
		if(gem.name.Equals("Reward_Blue"))
			return 2;
		if(gem.name.Equals("Reward_Gray"))
			return 3;
		if(gem.name.Equals("Reward_Purple"))
			return 4;
		if(gem.name.Equals("Reward_Yellow"))
			return 5;
		
		return -1;
	}
	/// <summary>
	/// This order is the index into RewardInit.gemsCount and moveGems: Green 0, Red 1, Blue 2, Gray
	/// 3, Purple 4, Yellow 5.
	/// </summary>
	private int GetDetectionGemIndex(GameObject gem)
	{
		if(gem.name.Equals("Detection_Reward_Green"))
			return 0;
		if(gem.name.Equals("Detection_Reward_Red"))
			return 1;
		if(gem.name.Equals("Detection_Reward_Blue"))
			return 2;
		if(gem.name.Equals("Detection_Reward_Gray"))
			return 3;
		if(gem.name.Equals("Detection_Reward_Purple"))
			return 4;
		if(gem.name.Equals("Detection_Reward_Yellow"))
			return 5;
		return -1;
	}
	private bool ClickInDetectionGem(GameObject obj)
	{
		if(obj.tag.Equals("ChangeName"))
		{
			return true;
		}
		return false;
	}
	//开始吧转动事件
	private void BeginSlotMachineRoll()
	{
		// A spin starts only when all reels are still and no round is running.
		if(slotMachineAni1.isBeginRoll == false && slotMachineAni2.isBeginRoll == false && slotMachineAni3.isBeginRoll == false && isDetectionReward == false)
		{
			init.DestroyGuide();
			if(StaticInfo.Profile != null)
			{
				// With a profile, a spin costs rewardUseMoney[curRewardCount], and the index then
				// advances but stops at the last entry. For example, with three prices and the
				// count at 2, paying makes it 3, which is set back to 2, so the last price
				// repeats. Without a profile the spin is free and the count does not move.
				if(StaticInfo.Profile.Coins>= RewardInit.rewardUseMoney[RewardInit.curRewardCount])
				{
					StaticInfo.Profile.Coins -= RewardInit.rewardUseMoney[RewardInit.curRewardCount];
					RewardInit.curRewardCount ++;
					if(RewardInit.curRewardCount >= RewardInit.rewardUseMoney.Length)
					{
						 RewardInit.curRewardCount = RewardInit.rewardUseMoney.Length -1;
					}
					
					// On Android a running spin count is read from PlayerPrefs under
					// EverydayRewardCount and written back one higher.
					if(Application.platform == RuntimePlatform.Android){
						StaticTalkingData.EverydayRewardCount = PlayerPrefs.GetInt ("EverydayRewardCount");
						StaticTalkingData.EverydayRewardCount ++;
						Dictionary<string,object> dict = new Dictionary<string, object>();
						dict.Add("count",StaticTalkingData.EverydayRewardCount);
						PlayerPrefs.SetInt ("EverydayRewardCount", StaticTalkingData.EverydayRewardCount ++);
                                                }
					
					// Saving the count with the profile keeps the next spin's price across
					// sessions.
					StaticInfo.Profile.EveryDayRewardCount = RewardInit.curRewardCount;
					FileOperation.SaveProfile();
				}
				else
				{
					// Too few coins: the buy tip shows the price and the method returns before any
					// reel starts.
					init.CreateBuyTip(RewardInit.rewardUseMoney[RewardInit.curRewardCount],true);
					init.DestroyGuide();
					return ;
				}
			}
			
			
			// The reward check in FixedUpdate waits until all three isBeginRoll flags are false
			// again.
			slotMachineAni1.isBeginRoll = true;
			slotMachineAni2.isBeginRoll = true;
			slotMachineAni3.isBeginRoll = true;
			//如果正在显示上次摇奖的宝石动画 则停止
			foreach(GameObject obj in moveGems)
			{
				obj.animation.Stop("RewardGem");
				// Every highlight gem and each reel's current gem are tinted mid-gray for the new
				// spin.
				obj.renderer.material.color = new Color(0.5f,0.5f,0.5f);
			}
			slotMachineAni1.moveGems[slotMachineAni1.isSureId].renderer.material.color = new Color(0.5f,0.5f,0.5f);
			slotMachineAni2.moveGems[slotMachineAni2.isSureId].renderer.material.color = new Color(0.5f,0.5f,0.5f);
			slotMachineAni3.moveGems[slotMachineAni3.isSureId].renderer.material.color = new Color(0.5f,0.5f,0.5f);
			slotMachineAni1.moveGems[slotMachineAni1.isSureId].animation.Stop("RewardGem");
			slotMachineAni2.moveGems[slotMachineAni2.isSureId].animation.Stop("RewardGem");
			slotMachineAni3.moveGems[slotMachineAni3.isSureId].animation.Stop("RewardGem");
			
			
			// This arms the ownership check in FixedUpdate and blocks further spins and the exit
			// dialog until the round ends.
			isDetectionReward = true;
		}
		
	}
	private void EZGuideTip()
	{
		init.DestroyGuide();
	}
	//游戏币不够 显示购买提示
	private void EZBuyTipYes()
	{
		// Records CarGarage as the last scene, switches LeavePrefabs to the RMB prefab, then
		// closes the buy tip.
		UISkip.lastScene="CarGarage";
		LeavePrefabs leavePrefabs=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(leavePrefabs.curPrefabs);
		GameObject tempObj=(GameObject)Instantiate(leavePrefabs.RMBPrefabs);
		tempObj.name="RMBPrefabs";
		leavePrefabs.curPrefabs=tempObj;
		leavePrefabs.UIFixer(tempObj);
		EZBuyTipNo();
	}
	private void EZBuyTipNo()
	{
		init.DestroyBuyTip();
	}
	
	//退出游戏
	public void CreateExitGame()
	{
		// The dialog is refused during a round, and only one dialog exists at a time. LHJCamera
		// stays hidden while it is open.
		if(isDetectionReward)
			return ;
		
		if(curExitGame == null)
		{
			curExitGame=(GameObject)Instantiate(exitGame);
			curExitGame.transform.position=new Vector3(0, 0, -10);
			UIButton exitYESButton = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
			exitYESButton.scriptWithMethodToInvoke = this;
			exitYESButton.methodToInvoke = "EZExitYes";
			UIButton exitNOButton = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
			exitNOButton.scriptWithMethodToInvoke = this;
			exitNOButton.methodToInvoke = "EZExitNo";
			init.LHJCamera.SetActiveRecursively(false);
		}

	}
	public void DestroyExitGame()
	{
		if(curExitGame != null)
		{
			Destroy(curExitGame);
			curExitGame=null;
		}
	}
	
	public void EZExitYes()
	{
		
		UISkip.curScene = (int)UISkip.UIScene.Cover;
		Application.LoadLevel ("Cover");
		// Destroy takes effect at the end of the frame, so the click sound call below can still
		// reach ac.
		Destroy (acObj);
		ac.GetSource ("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	public void EZExitNo()
	{
		DestroyExitGame();
		// Closing the dialog shows LHJCamera again, undoing CreateExitGame.
		init.LHJCamera.SetActiveRecursively(true);
		ac.GetSource ("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
}
