/*
 * Runs one level. Start resets the shared state, registers the audio manager and player, hooks the
 * road builder's events and applies the level's start mode. Each Update handles the revive
 * dialog's answer and starts missions once. Then, unless paused, it advances time and distance,
 * checks missions and checks for a win or a loss. Fixed levels check two indexed missions against
 * target values. Random levels roll one mission at a time with random targets, pay coins on
 * completion and roll the next one.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


/// <summary>
/// 场景控制器
/// </summary>
public class ScenesControler : MonoBehaviour
{
   
	
    /// <summary>
    /// 回复满血
    /// </summary>
    public const int FullHealth = 0;
	/// <summary>
	/// Mission ids run from 0 to 8. Random missions draw from 1 to 8, so full health is never
	/// picked at random.
	/// </summary>
	public const int GetCoin = 1;
	public const int GetBigCoin = 2;
	public const int SpeedUp5 = 3;
	public const int Fly = 4;
	public const int Rush = 5;
	public const int Jump = 6;
	public const int UseEmily = 7;
	public const int UseHonor = 8;
	
    public GameUIData GameData; 
    /// <summary>
    /// 音频管理器
    /// </summary>
    public AudioControl AC;


	public RoadBuilder builder;
	
	public UIBar Bar;
	/// <summary>
	/// The x the builder reports on arrival. The win line is 26 units past it, and it counts only
	/// once EndPosEnable is set.
	/// </summary>
	private float EndPosX = 0f;
	
	public bool EndPosEnable = false;
	public bool IsEnd = false;
	
	/// <summary>
	/// MissionID1 is the current random mission. MissionID2 holds the previous one, which is 0
	/// before the first roll; SetMissionUI uses it to choose first-time setup.
	/// </summary>
	private int MissionID1;
    private int MissionID2;
	
	public CarControl car;
	
	//随机任务数据
	private int RM_Coin;
	private int RM_BigCoin;
	private int RM_Fly;
	private int RM_Rush;
	private int RM_Jump;
	private int RM_N2O;
	
	
	
	/// <summary>
	/// Set when the current random mission completes. It blocks further checks and makes
	/// CheckMission roll a new mission.
	/// </summary>
	private bool RandomMissionCompleteLock = false;
    void Start()
    {
        StaticInfo.Clear();
		// Other scripts reach the audio manager and player only through StaticInfo, and several of
		// them skip their work while these are null.
		StaticInfo.ScenesMusic = AC;
		StaticInfo.Player = GameObject.FindWithTag("Player");
		
		if(builder != null){
			builder.OnArrive += new RoadBuilder.ArriveEventHandler(builder_OnArrive);
			builder.NewMission += new RoadBuilder.NewMissionEventHandler(builder_NewMission);
		}
		
		if (StaticInfo.CurrentLevel!=null)
        {
            // StartType 0 pauses the game and starts the start-light sequence. StartType 1 runs
            // unpaused with a camera move, unless a story guide is active, in which case it stays
            // paused. Other values change nothing here.
            switch (StaticInfo.CurrentLevel.StartType)
            {
                case 0:    
                    StaticInfo.IsGamePause = true;
                    this.GameData.CreateStartLightBegin();
                    break;
                case 1:
					if( StaticInfo.isGuideStory1 || StaticInfo.isGuideStory2 || StaticInfo.isGuideStory3 )
						StaticInfo.IsGamePause = true;
					else
					{
	                    StaticInfo.IsGamePause = false;
	                    Camera.mainCamera.animation.Play("ACT_Camera_Move01");
					}
                    break;
                default:
                    break;
            }
        }
    }
	
	
	

    
	private void builder_NewMission()
	{
	
	}
	
	/// <summary>
	/// Makes the looping battle music start once, as soon as the audio manager reports that clip.
	/// </summary>
	private bool playBgMusic;
 	private bool MissionStartLock = false;
    private bool ShowNewRecord = false;
    /// <summary>
    /// Keeps the revive dialog from opening again every frame while HP is 0; a revive clears it.
    /// </summary>
    private bool ShowReceive = false;//false：没使用续命

	private bool isCreateWinLogic = true;

	/// <summary>
	/// Resets every mission counter and completion flag. On random levels it then rolls a new
	/// mission and its targets and shows them.
	/// </summary>
	private void MissionStart()
	{
		RandomMissionCompleteLock = false;

        StaticInfo.Mission1Complete = false;
        StaticInfo.Mission2Complete = false;
        StaticInfo.MissionBigCoins = 0;
        StaticInfo.MissionFly = 0;
        StaticInfo.MissionRush = 0;
        StaticInfo.MissionJump = 0;
        StaticInfo.MissionN2O = 0;
        StaticInfo.MissionCoins = 0;

            if (StaticInfo.CurrentLevel.IsRandom)
            {
                // Seeding from a new Guid's hash gives a different sequence on each call, even
                // when two calls come close together.
                System.Random r = new System.Random(System.Guid.NewGuid().GetHashCode());
				MissionID2 = MissionID1;

                // Redraws until the id differs from the previous mission. Id 7 is kept only when
                // the car index is 0, and id 8 only when it is 2, so a car-bound mission is
                // already met when rolled. Example: previous 3, draw 7 with car 1 → continue; draw
                // 5 → break.
                while (true)
                {
                    MissionID1 = r.Next(1, 9);
                    if (MissionID1 != MissionID2)
                    {
                        if (UseHonor - MissionID1 <= 1)
                        {
                            if (UseHonor - MissionID1 == 1)
                            {
                                if (SelectPlayerInit.curPlayerCar == 0)
                                {
                                    break;
                                }
                                continue;
                            }
                            if ((UseHonor - MissionID1 == 0) && (SelectPlayerInit.curPlayerCar == 2))
                            {
                                break;
                            }
                            continue;
                        }
                        break;
                    }
                }

				// Next's upper bound is exclusive: big coins 3–10, coins 20–50, fly 3–6, speed
				// 3–5, rush 1–3, jumps 5–10.
				RM_BigCoin =  r.Next(3, 11);
				RM_Coin =  r.Next(20, 51);
				RM_Fly =  r.Next(3, 7);
				RM_N2O = r.Next(3, 6);
				RM_Rush =  r.Next(1, 4);
				RM_Jump =  r.Next(5, 11);

                this.SetMissionUI(MissionID1);
            }
        
	}

    /// <summary>
    /// Looks up the random target for the id, giving 0 for 7, 8 or unknown ids, and sends it to the
    /// mission UI. It uses first-time setup while MissionID2 is 0 and the next-mission display
    /// afterwards. Exceptions from the UI are only logged.
    /// </summary>
    public void SetMissionUI(int missionID)
    {
        int value = 0;
        switch (missionID)
        {
            case GetCoin:
                value = RM_Coin;
                break;

            case GetBigCoin:
                value = RM_BigCoin;
                break;

            case SpeedUp5:
                value = RM_N2O;
                break;

            case Fly:
                value = RM_Fly;
                break;

            case Rush:
                value = RM_Rush;
                break;

            case Jump:
                value = RM_Jump;
                break;

            default:
                break;
        }
        try
        {
            if (MissionID2 == 0)
            {
                this.GameData.missionInit.InitEndlessMission(missionID, value);
            }
            else
            {
               this.GameData.missionInit.OpenNextMission(missionID, value);
            }
        }
        catch (Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }
	
	/// <summary>
	/// Fixed levels check slot 1 with Mission1Index and slot 2 with Mission2Index. Random levels
	/// use slot 1 only, with the rolled id. If that check completed the random mission, the next
	/// one is rolled at once.
	/// </summary>
	private void CheckMission()
    {
        if (!StaticInfo.Mission1Complete)
        {
            if (!StaticInfo.CurrentLevel.IsRandom)
            {
                this.CheckMissionComplete(StaticInfo.CurrentLevel.Mission1Index, 1);
            }
            else
            {
                this.CheckMissionComplete(MissionID1, 1);
            }
        }

        if (!StaticInfo.Mission2Complete && !StaticInfo.CurrentLevel.IsRandom)
        {
            this.CheckMissionComplete(StaticInfo.CurrentLevel.Mission2Index, 2);
        }
		if(RandomMissionCompleteLock)
			MissionStart();
	}
	
	/// <summary>
	/// slot is the mission slot, 1 or 2. A slot that is already complete is not checked again.
	/// </summary>
	private void CheckMissionComplete(int missionID, int slot)
    {
        if ((slot != 1) || !StaticInfo.Mission1Complete)
        {
            if ((slot != 2) || !StaticInfo.Mission2Complete)
            {
                bool complete = false;
                if (!StaticInfo.CurrentLevel.IsRandom)
                {
                    int target = 0;
                    // Missions 7 and 8 ignore target. A mission id that matches neither slot compares
                    // against 0.
                    if (missionID == StaticInfo.CurrentLevel.Mission1Index)
                    {
                        target = StaticInfo.CurrentLevel.Mission1Value;
                    }
                    else if (missionID == StaticInfo.CurrentLevel.Mission2Index)
                    {
                        target = StaticInfo.CurrentLevel.Mission2Value;
                    }
                    // Counted missions use ≥ and reset their counter once met. SpeedUp5 needs
                    // speed_Num to equal the target exactly. Ids 7 and 8 depend only on the chosen
                    // car. GetCoin compares the run's CurrentCoins, not MissionCoins.
                    switch (missionID)
                    {
                        case GetCoin:
                            if (StaticInfo.CurrentCoins >= target)
                            {
                                complete = true;
                            }
                            break;

                        case GetBigCoin:
                            if (StaticInfo.MissionBigCoins >= target)
                            {
                                complete = true;
                                StaticInfo.MissionBigCoins = 0;
                            }
                            break;

                        case SpeedUp5:
                            if (this.car.speed_Num == target)
                            {
                                complete = true;
                            }
                            break;

                        case Fly:
                            if (StaticInfo.MissionFly >= target)
                            {
                                complete = true;
                                StaticInfo.MissionFly = 0;
                            }
                            break;

                        case Rush:
                            if (StaticInfo.MissionRush >= target)
                            {
                                complete = true;
                                StaticInfo.MissionRush = 0;
                            }
                            break;

                        case Jump:
                            if (StaticInfo.MissionJump >= target)
                            {
                                complete = true;
                                StaticInfo.MissionJump = 0;
                            }
                            break;

                        case UseEmily:
                            if (SelectPlayerInit.curPlayerCar == 0)
                            {
                                complete = true;
                            }
                            break;

                        case UseHonor:
                            if (SelectPlayerInit.curPlayerCar == 2)
                            {
                                complete = true;
                            }
                            break;

                        default:
                            break;
                    }
                    // A slot gets here only while its flag is false, so this either leaves it
                    // false or sets it for good; later calls then skip it.
                    if (slot == 1)
                    {
                        StaticInfo.Mission1Complete = complete;
                    }
                    else
                    {
                        StaticInfo.Mission2Complete = complete;
                    }
                }
                else
                {
				
                    int rewardCoins = 0;

                    // While the lock is set, the finished random mission is not checked again
                    // until MissionStart clears the lock.
                    if (!this.RandomMissionCompleteLock)
                    {
                        // Reward per mission: coins ×2, big coins ×5, speed ×5, fly ×10, rush
                        // ×200, jumps ×3, and 300 for a car mission. For example, a rush target of
                        // 2 pays 400.
                        switch (missionID)
                        {
                            case GetCoin:
                                if (StaticInfo.MissionCoins >= RM_Coin)
                                {
                                    complete = true;
                                    rewardCoins = RM_Coin * 2;
                                    StaticInfo.MissionCoins = 0;
                                }
                                break;

                            case GetBigCoin:
                                if (StaticInfo.MissionBigCoins >= RM_BigCoin)
                                {
                                    complete = true;
                                    StaticInfo.MissionBigCoins = 0;
                                    rewardCoins = RM_BigCoin * 5;
                                }
                                break;

                            case SpeedUp5:
                                if (this.car.speed_Num >= RM_N2O)
                                {
                                    complete = true;
                                    rewardCoins = RM_N2O * 5;
                                }
                                break;

                            case Fly:
                                if (StaticInfo.MissionFly >= RM_Fly)
                                {
                                    complete = true;
                                    StaticInfo.MissionFly = 0;
                                    rewardCoins = RM_Fly * 10;
                                }
                                break;

                            case Rush:
                                if (StaticInfo.MissionRush >= RM_Rush)
                                {
                                    complete = true;
                                    StaticInfo.MissionRush = 0;
                                    rewardCoins = RM_Rush * 200;
                                }
                                break;

                            case Jump:
                                if (StaticInfo.MissionJump >= RM_Jump)
                                {
                                    complete = true;
                                    StaticInfo.MissionJump = 0;
                                    rewardCoins = RM_Jump * 3;
                                }
                                break;

                            case UseEmily:
                                if (SelectPlayerInit.curPlayerCar == 0)
                                {
                                    complete = true;
                                    rewardCoins = 300;
                                }
                                break;

                            case UseHonor:
                                if (SelectPlayerInit.curPlayerCar == 2)
                                {
                                    complete = true;
                                    rewardCoins = 300;
                                }
                                break;

                            default:
                                break;
                        }
                        this.RandomMissionCompleteLock = complete;
                        if (complete)
                        {
                            // The reward goes through the car's CreateTenGold, the same call a
                            // picked-up big coin makes.
                            this.car.CreateTenGold(rewardCoins);
                            this.GameData.missionInit.EndlessFinishMission();
                        }
                    }
                }
            }
        }
    }
	
	
	/// <summary>
	/// Arrival handler for the road builder. It records the x and arms the win check in
	/// CheckGameOver.
	/// </summary>
	private void builder_OnArrive(float posX)
	{
		EndPosX = posX;
		EndPosEnable = true;
	}
	
	
    private void Update()
    {
        if (StaticInfo.Player == null)
            return;
#region 给场景核心脚本赋值
        // If car is not set in the Inspector, it is taken from the player's children on the first
        // frame that has a player.
        if (car == null)
            car = StaticInfo.Player.GetComponentInChildren<CarControl>();

        if (AC.Check("BGM_BATTLE") && !playBgMusic)//播放游戏背景乐
        {
            AC.SetLoop("BGM_BATTLE", true);
            AC.PlayMusic("BGM_BATTLE");
            playBgMusic = true;
        }
#endregion
    #region 核心脚本对玩家续命UI的操作
        // sureRevive is set by the revive dialog: 1 revives here and 2 ends the run. Both branches
        // reset it to 0, so each runs once.
        if (GameData.sureRevive == 1)//续命
        {
            GameData.sureRevive = 0;
            StaticInfo.IsGamePause = false;

            //初始化车及车的子对象们
            CarControl carControler = StaticInfo.Player.GetComponentInChildren<CarControl>();
            carControler.CarState = CarControl.Player_Car.Walk;
            StaticInfo.HP = StaticInfo.MaxHP;
            this.GameData.ResetPlayerHp(StaticInfo.MaxHP);

            // Places the player at the x of the second-to-last road piece, 2 units up, which needs
            // at least two pieces in RoadList.
            StaticInfo.Player.transform.position = new Vector3(builder.RoadList[builder.RoadList.Count-2].transform.position.x, 2f, 0f);
            StaticInfo.Player.transform.rotation = Quaternion.identity; 

            //收回龙卷风或将其后移
            if (builder.feng != null)
            {
                // If Long is set on the car, the object is sent back through Receive; otherwise it
                // only drops back 15 units.
                if (StaticInfo.Player.GetComponent<CarControl>().Long)
                {
                    this.builder.feng.GetComponentInChildren<LongJunFeng>().Receive();
                }
                else
                {
                    builder.feng.transform.position = new Vector3(builder.feng.transform.position.x - 15f, builder.feng.transform.position.y, builder.feng.transform.position.z);
                }
            }

            StaticInfo.Player.GetComponent<CarControl>().turnOffAll();
            ShowReceive = false;

            //血条及状态
            Bar.UIBar_Value1.Value = 1f;
            Bar.UIBar_Value2.Value = 1f;
            Bar.UIBar_Value3.Value = 1f;
            Bar.UIBar_Value4.Value = 1f;
            Bar.UIBar_Value5.Value = 1f;

            // A capture froze the body, so physics and top speed are restored here for the car to
            // drive again.
            carControler.flyCDReset();
            if (carControler.rigidbody.isKinematic)
                carControler.rigidbody.isKinematic = false;
            carControler.Max_CarV = carControler.mx_v;

            // 4900 goes straight into CurrentCoins; the 100 below goes through the car's gold
            // call.
            StaticInfo.CurrentCoins += 4900;

            //右上角增加的100金币UI显示
            carControler.CreateTenGold(100);
        }
        else if (GameData.sureRevive == 2)//不续命
        {
            StaticInfo.IsGamePause = false;
            CarControl carControler = StaticInfo.Player.GetComponentInChildren<CarControl>();
            if (carControler.rigidbody.isKinematic)
            {
                carControler.rigidbody.isKinematic = false;
            }
            // On giving up with Long set, the object's Kill plays the capture before the run ends
            // after 2.5 seconds.
            if (StaticInfo.Player.GetComponent<CarControl>().Long && (builder.feng != null))
            {
                builder.feng.GetComponentInChildren<LongJunFeng>().Kill();
            }
            this.GameData.sureRevive = 0;
            // Only fixed levels show the lose tip; random runs go straight to the end countdown.
            if (!StaticInfo.CurrentLevel.IsRandom)
            {
                this.ShowLostTip();
            }
            this.End(2.5f);
        }

        // Bird levels never start missions. Elsewhere, missions start on the first frame with a
        // player, even while paused.
        if (!StaticInfo.CurrentLevel.IsBird && !MissionStartLock)
        {
            MissionStartLock = true;
            MissionStart();
        }
#endregion
        // While paused, time, distance, missions and game-over checks stop, but the revive
        // handling above still runs.
        if (StaticInfo.IsGamePause)
            return;


        StaticInfo.CurrentTime += Time.deltaTime;
        StaticInfo.CurrentDistance = StaticInfo.Player.transform.position.x; 

        this.CheckMission();
        this.CheckGameOver();
    }
	
    private void CheckGameOver()
    {
        if (this.EndPosEnable && (StaticInfo.Player != null))
        {
            // A win needs the player 26 units past the arrival x: with EndPosX 500 it fires at x ≥
            // 526, and only once.
            if ((StaticInfo.Player.transform.position.x >= (this.EndPosX + 26f)) && isCreateWinLogic)
            {
                this.ShowWinTip();
                StartCoroutine(IShowEvaluate());
                isCreateWinLogic = false;
            }
        }

        // A loss only opens the revive dialog, and only once. The run ends when Update reads the
        // answer from sureRevive.
        if (StaticInfo.HP <= 0)//游戏失败的逻辑判定
        {
            if (!ShowReceive)
            {
                ShowReceive = true;
                StartCoroutine(GameData.IECreateRevive());
            }
        }
    }

    private void ShowLostTip()
    {
        GameObject.Find("GameUIData").GetComponent<GameUIData>().CreateLoseTip();
    }

    private void ShowWinTip()
    {
        if (!StaticInfo.CurrentLevel.IsRandom)
        {
            // Mission 0 (full health) is judged only here, at the win, and is met when HP equals
            // MaxHP.
            if (StaticInfo.CurrentLevel.Mission1Index == FullHealth && StaticInfo.HP == StaticInfo.MaxHP)
            {
                StaticInfo.Mission1Complete = true;
            }
            if (StaticInfo.CurrentLevel.Mission2Index == FullHealth && StaticInfo.HP == StaticInfo.MaxHP)
            {
                StaticInfo.Mission2Complete = true;
            }
        }
        // The game runs at half speed under the win tip. IShowEvaluate waits 1.5 scaled seconds,
        // about 3 real seconds, before restoring it.
        Time.timeScale = 0.5f;
        GameObject.Find("GameUIData").GetComponent<GameUIData>().CreateWinTip();
    }

    /// <summary>
    /// IsEnd makes this run only once per scene. During the third guide, a run shorter than 20
    /// seconds turns isOpenMagnet off in the profile.
    /// </summary>
    private void End(float sec)
    {
        if (!this.IsEnd)
        {
            if ((StaticInfo.Profile != null) && StaticInfo.Profile.isGudie3)
            {
                if ( StaticInfo.CurrentTime < 20)
                {
                    StaticInfo.Profile.isOpenMagnet = false;
                }
            }
            this.IsEnd = true;
            this.StartCoroutine(this.EndCount(sec));
        }
    }

    /// <summary>
    /// After the delay, restores the time scale, drops the audio manager reference so other scripts
    /// skip their sounds, spawns the loading prefab at the UI root and hides the old UI.
    /// </summary>
    private IEnumerator EndCount(float sec)
    {
        yield return new WaitForSeconds(sec);
        Time.timeScale = 1f;

       
        StaticInfo.ScenesMusic = null;

        LoadingInit.loadType = 1;
        GameUIData data = GameObject.Find("GameUIData").GetComponent<GameUIData>();
        GameObject loadingPerfabs = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs")) ;
        loadingPerfabs.transform.position = data.UIParent.transform.position;
        loadingPerfabs.name = "LoadingPrefabs";
        data.UIParent.SetActiveRecursively( false);

        StaticInfo.IsGamePause = true;
    }
    
    /// <summary>
    /// Shows the evaluation frame and pauses the game, so the level's updates stop.
    /// </summary>
    private IEnumerator IShowEvaluate() 
    {
        yield return new WaitForSeconds(1.5f);

        StaticInfo.IsGamePause = true;
        Time.timeScale = 1f;
        GameObject.Find("GameUIData").GetComponent<GameUIData>().CreateEvaluateFrame();
    }
 
}
