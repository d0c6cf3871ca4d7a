/*
 * Builds the road ahead of the player as a chain of segment prefabs and spawns the items, traps
 * and guidance prompts tied to each one, alongside a small PaperCar mover. RoadBuilder waits in
 * Update until StaticInfo has a player and a level, then Init builds the first Count segments,
 * either from the level's fixed road list or from random picks. Each time the player passes a
 * segment near the end of RoadList, one more segment is built, the next one is preloaded, and
 * GC_GameObj trims old segments, traps, items and triggered ratings. Prefabs come through a cache
 * filled both by synchronous loads and by one-frame-delayed coroutine loads. Rating and bird
 * prompts are queued at world x positions when a segment is built, and Update fires them once the
 * player reaches those positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Moves this object along x at 45 units per second for its first five unpaused seconds and at 40
/// afterwards, stops once it passes the current rank's Journey, and shows the challenge-success
/// prompt the first time the player gets beyond Journey.
/// </summary>
public class PaperCar : MonoBehaviour
{
    public GameObject Point;
    /// <summary>
    /// Cleared once the success prompt is created, so the prompt appears only once per instance.
    /// </summary>
    private bool ShowText = true;
    private float t;
    private float speed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Returning here also keeps t from growing, so paused time does not count toward the fast
        // phase.
        if (StaticInfo.IsGamePause)
        {
            return;
        }
        if (StaticInfo.CurrentRank == null)
            return;
        if (t <= 5)
        {
            speed = 45;
            t += Time.deltaTime;
        }
        else
        {

            speed = 40;
        }
        // The check runs before the step, so the last moving frame can carry the object up to one
        // step past Journey.
        if (this.gameObject.transform.position.x <= StaticInfo.CurrentRank.Journey)
        {
            gameObject.transform.Translate(new Vector3(Time.deltaTime * speed, 0, 0));
        }
        if (StaticInfo.Player != null)
        {
            if (StaticInfo.Player.transform.position.x > StaticInfo.CurrentRank.Journey && ShowText)
            {

                // The Find call runs on one frame only, because ShowText is cleared right after
                // it.
                GameUIData gameUI = GameObject.Find("GameUIData").GetComponent<GameUIData>();
                gameUI.CreateChallengeSucceed();
                ShowText = false;
            }

        }
    }
}

/// <summary>
/// Owns the segment window in RoadList. Count is both the number of segments built by Init and the
/// window size that GC_GameObj keeps on non-bird levels.
/// </summary>
public class RoadBuilder : MonoBehaviour
{
    public GameObject GoldPoint;
    public GameObject GoldEFFPoint;
    public GameUIData GameUI;
    public GuideGame GG;
    public GameObject UFOPoint;
    public GameObject LongJuanFengpre;
    private LevelModel lv;
    public GameObject player;
    public GameObject feng;
    /// <summary>
    /// Counts unpaused frames since the last random-trap roll. It only advances while the level has
    /// RandomTrap and RoadList holds more than two segments.
    /// </summary>
    int trapFrameCount = 0;
    /// <summary>
    /// Number of segments built so far. In fixed mode it is also the index of the next entry in
    /// lv.Roads, and in random mode it drives the gold-run and difficulty steps in RandomKey.
    /// </summary>
    public int RoadCount;
    /// <summary>
    /// Set at the start of Init, so Init runs only once, on the first Update in which StaticInfo
    /// has both a player and a level.
    /// </summary>
    bool HasInit = false;
    public GameObject PreEndBuilding;
    private CarControl car;
    /// <summary>
    /// These two counters track consecutive accepted picks of RoadType 0 and of any other type, and
    /// CheckStraight resets each one when the other grows.
    /// </summary>
    private int StraightCount = 0;
    private int SlopeCount = 0;
    //障碍机关刷新概率
    private float DanUp = 0;
    /// <summary>
    /// Added to lv.RandomTrapProbability in CreateYunshi_R, just as DanUp is added to lv.DanStart
    /// in RandomKey.
    /// </summary>
    private float TrapUp = 0;
    /// <summary>
    /// True during a gold run. While it is set, only safe roads are picked, item rolls favour gold,
    /// and random traps and UFO attacks are skipped.
    /// </summary>
    bool IsGold;
    /// <summary>
    /// Number of road picks accepted during the current gold run. The run ends when this reaches
    /// lv.GoldLength.
    /// </summary>
    int GoldCount;
    /// <summary>
    /// Number of completed gold runs. Raising it raises the item chances in BuildRandomRoad.
    /// </summary>
    public int infiniteLevel = 0;
    //记录事件
    public List<BirdEventModel> BirdEventList = new List<BirdEventModel>();
    /// <summary>
    /// Rating markers keyed by world x. Entries with Evaluate 100 stand for the Fly prompt, and
    /// triggered entries are dropped in GC_GameObj.
    /// </summary>
    public List<EvaluateModel> EvaluateList = new List<EvaluateModel>();

    //Prefab预加载
    private Dictionary<string, GameObject> preList = new Dictionary<string, GameObject>();
    //默认关卡路面
    private List<RoadModel> SafeRoad = new List<RoadModel>();
    //包含障碍的关卡路面
    private List<RoadModel> DanRoad = new List<RoadModel>();

    //动态Prefab显示
    public List<GameObject> RoadList = new List<GameObject>();
    /// <summary>
    /// Trap objects spawned ahead of the player. GC_GameObj destroys them once they are far enough
    /// behind.
    /// </summary>
    private List<GameObject> DestoryObjList = new List<GameObject>();
    private List<GameObject> ScenesList = new List<GameObject>();
    /// <summary>
    /// Every item instantiated by SetItemPos, held until GC_GameObj destroys it or finds it already
    /// gone.
    /// </summary>
    private List<GameObject> ItemList = new List<GameObject>();
    //记录上一次随机到的,并且预加载的路段
    private string NextRoadName = string.Empty;
    /// <summary>
    /// The item rolls in BuildRandomRoad refer to entries by index, so reordering this array
    /// changes which item each roll gives.
    /// </summary>
    private string[] ItemPreList = new string[8] { "Items/MDL_Items_01", "Items/MDL_Items_02", "Items/MDL_Items_03", "Items/MDL_Items_04", "Items/MDL_Items_05", "Items/MDL_Items_06", "Items/MDL_Items_08", "Items/MDL_Items_07" };
    //一次生成路段数量
    private int Count = 6;
    public delegate void NewMissionEventHandler();//定义新任务的事件委托
    /// <summary>
    /// Raised from RandomKey each time a gold run ends.
    /// </summary>
    public event NewMissionEventHandler NewMission;//新任务创建以后发生的事件
    public delegate void ArriveEventHandler(float posX);//定义通关的委托
    /// <summary>
    /// Raised from BuildRoad with the start x of a segment marked IsEndPos.
    /// </summary>
    public event ArriveEventHandler OnArrive;//定义通关的事件
    #region 初始化创建游戏对象
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Builds the first Count segments and preloads the one after them, so the first extension in
    /// Update can take its prefab from the cache.
    /// </summary>
    void Init()
    {


        lv = StaticInfo.CurrentLevel;
        HasInit = true;
        player = StaticInfo.Player;

        car = player.GetComponentInChildren<CarControl>();
        // Each hit clears the next pending rating prompt (see OnCarHurt).
        car.CarHurt += new CarControl.CarHurtEventHandler(OnCarHurt);

        //龙卷风
        if (lv.LongJuanFeng)
        {

            // Starts 40 units behind the origin for the DaBaiSha tag and 20 otherwise. A segment
            // that sets the player's start later moves it to 30 or 10 units behind the player.
            feng = Instantiate(LongJuanFengpre) as GameObject;

            if (feng.tag == "DaBaiSha")
            {
                feng.transform.position = new Vector3(-40, 0, 0);
            }
            else
            {
                feng.transform.position = new Vector3(-20, 0, 0);
            }
            LongJunFeng lj = feng.GetComponent<LongJunFeng>();
            lj.player = player;
            lj.maxSpeed = lv.FengMax;
            lj.offset = lv.FengOffset;
        }
        //随机生成路段
        if (lv.IsRandom)
        {
            // These values are seeded from the level here; RandomKey then recomputes them on every
            // pick made outside a gold run.
            DanUp = lv.DanUp;
            TrapUp = lv.TrapUp;
            foreach (RoadModel r in lv.Roads)
            {
                if (r.IsSafe)
                {
                    SafeRoad.Add(r);
                }
                else
                {
                    DanRoad.Add(r);
                }
            }
            for (int i = 0; i < Count; i++)
            {
                BuildRandomRoad(RandomKey());
            }
            // The next key is picked one segment ahead so its prefab can load by coroutine before
            // Update needs it. CheckStraight also compares candidates against it, so the same file
            // is not picked twice in a row.
            NextRoadName = RandomKey();
            PreloadObj(NextRoadName);
        }
        else
        {
            //按照关卡配置生成路段
            Count = lv.Roads.Count > Count ? Count : lv.Roads.Count;
            // Count has just been clamped to the number of configured roads. For example, a level
            // with 4 roads builds all 4 here and keeps Count at 4, which also shrinks the trim
            // window and the trigger index used in Update.
            for (int i = 0; i < Count; i++)
            {
                BuildRoad(lv.Roads[i]);
            }
            if (Count < lv.Roads.Count)
                PreloadObj(lv.Roads[Count].FileName);
        }
    }
    #endregion

    void OnCarHurt()
    {
        // Marks the earliest pending entry in list order, which can be a Fly entry as well as a
        // rating. If nothing is pending, the hit changes nothing.
        foreach (EvaluateModel em in EvaluateList)
        {
            if (!em.HasTriggered)
            {
                em.HasTriggered = true;
                break;
            }
        }
    }
    void Update()
    {

        // Nothing runs here, not even Init, until StaticInfo has both a player and a level.
        if (StaticInfo.Player == null || StaticInfo.CurrentLevel == null)
            return;
        if (!HasInit)
        {

            Init();

        }

        if (StaticInfo.IsGamePause)
            return;

        if (RoadList.Count > 2)
        {
            // Index Count - (Count - 3) comes to RoadList.Count - 3, the third segment from the
            // end. With Count 4 or less it is the last entry.
            GameObject GO = RoadList[RoadList.Count - Mathf.Max(Count - 3, 1)];
            if (player != null)
            {
                foreach (GameObject gm in RoadList)
                {
                    if (gm == null)
                        continue;
                    RoadStatus rs = gm.GetComponentInChildren<RoadStatus>();
                    // A trap segment fires only once, because DestroyBuilding sets IsDestroy. The
                    // gap is the segment's x minus the player's x, so a segment already behind the
                    // player, where the gap is negative, also fires.
                    if (rs.HasTrap && !rs.IsDestroy)
                    {
                        if (gm.transform.position.x - player.transform.position.x < rs.Distance)
                        {

                            rs.DestroyBuilding();
                        }
                    }
                }
                // Reaching that segment's origin builds one segment (while roads remain, in fixed
                // mode) and then lets GC_GameObj trim one.
                if (player.transform.position.x >= GO.transform.position.x)
                {
                    if (lv.IsRandom)
                    {
                        BuildRandomRoad(NextRoadName);
                        // BuildRandomRoad shows no warning itself, so a dangerous road's tip comes
                        // only from here. The first Count roads, built in Init, get no tip.
                        CheckShowRoadTip(NextRoadName);

                        NextRoadName = RandomKey();
                        PreloadObj(NextRoadName);
                    }
                    else
                    {
                        if (RoadCount < lv.Roads.Count)
                        {
                            BuildRoad(lv.Roads[RoadCount]);
                        }
                        // Preloads the road after the one just built; RoadCount has already moved
                        // on to it inside BuildRoad.
                        if (RoadCount < lv.Roads.Count)
                        {
                            PreloadObj(lv.Roads[RoadCount].FileName);
                        }
                    }
                    GC_GameObj();

                }
                if (lv != null)
                {
                    if (lv.RandomTrap)
                    {
                        trapFrameCount++;
                        // CreateYunshi_R sets trapFrameCount back to 0 whatever the roll gives.
                        if (trapFrameCount >= 100)
                        {
                            CreateYunshi_R();
                        }
                    }
                }
            }
        }


        if (GameUI != null)
        {
            // Several markers can fire in the same frame. Markers reached while GameUI is unset
            // stay pending.
            foreach (EvaluateModel em in EvaluateList)
            {
                if (em.HasTriggered)
                    continue;


                if (StaticInfo.Player.transform.position.x >= em.PosX)
                {

                    // Values below 100 come from RoadModel.Evaluate. The value 100 is the marker
                    // BuildRoad adds for Fly roads, and it shows the fly button prompt instead.
                    if (em.Evaluate < 100)
                    {
                        GameUI.CreateEvaluate(em.Evaluate);
                        em.HasTriggered = true;
                    }
                    else
                    {
                        GameUI.CreateflyButtonScale();
                        em.HasTriggered = true;
                    }
                }
            }
        }
        if (GG != null)
        {
            // At most one bird event fires per frame because of the break below. Any others
            // reached in the same frame fire on the following frames.
            foreach (BirdEventModel be in BirdEventList)
            {
                if (be.HasTriggered)
                    continue;
                if (StaticInfo.Player.transform.position.x >= be.PosX)
                {

                    // Halves Time.timeScale for everything that runs on scaled time. Nothing in
                    // this file sets it back.
                    if (be.IsSlow)
                    {


                        Time.timeScale = 0.5f;

                    }


                    // Unknown event names fall through to default and are still marked as
                    // triggered.
                    switch (be.EventName)
                    {
                        case "SpeedUp":
                            {
                                GG.CreateSpeepUp(be.NoText);
                            }break;
                        case "Jump":
                            {
                                GG.CreateClickJump(be.NoText);
                            }
                            break;
                        case "StopLightning":
                            {
                                GG.CreateContinuationJump();
                            }
                            break;
                        case "Fly":
                            {
                                GG.CreateClickFly();
                                car.flyCDReset();
                            }
                            break;
                        case "Rocket":
                            {
                                GG.CreateClickRocket();
                            }
                            break;
                        case "Shop":
                            {
                                GG.CreateClickShop();
                            }
                            break;
                        case "CancelGold":
                            {
                                GG.CreateMagnetTip();
                            }
                            break;
                        case "StopGame":
                            {
                                GG.CreateClickDangerous(string.Empty);
                            }
                            break;
                        default:
                            break;
                    }
                    be.HasTriggered = true;
                    break;
                }

            }
        }
    }
    #region 回收使用过的游戏对象
    /// <summary>
    /// Runs only after Update extends the road, so trimming happens once per new segment rather
    /// than on every frame.
    /// </summary>
    private void GC_GameObj()
    {


        //删除标记列表
        for (int i = DestoryObjList.Count - 1; i >= 0; i--)
        {
            // Destroys traps more than 20 * Count units behind the player, which is 120 units with
            // Count 6. The backward loop keeps indices valid across RemoveAt.
            if (player.transform.position.x - DestoryObjList[i].transform.position.x > 20 * Count)
            {
                Destroy(DestoryObjList[i]);

                DestoryObjList.RemoveAt(i);
            }

        }
        for (int i = EvaluateList.Count - 1; i >= 0; i--)
        {
            if (EvaluateList[i].HasTriggered)
            {
                EvaluateList.RemoveAt(i);

            }
        }

        //销毁过远的场景
        if (!StaticInfo.CurrentLevel.IsBird)
        {
            // Removes at most one old segment per call. With Count 6, each extension takes the
            // list from 7 segments back to 6.
            if (RoadList.Count > Count - 1)
            {
                GameObject r = RoadList[0];
                RoadList.RemoveAt(0);
                Destroy(r);
            }
            if (ScenesList.Count > Count - 1)
            {
                GameObject s = ScenesList[0];
                ScenesList.RemoveAt(0);
                Destroy(s);
            }
        }
        else
        {
            // Bird levels keep up to 15 segments instead of using the Count window.
            if (RoadList.Count > 15)
            {
                GameObject r = RoadList[0];
                RoadList.RemoveAt(0);
                Destroy(r);

            }
        }

        // An item is kept while its ItemScores.Running is true and until it is more than 28 *
        // Count units behind the player (168 with Count 6). Entries already destroyed elsewhere
        // compare equal to null and are simply removed.
        for (int i = ItemList.Count - 1; i >= 0; i--)
        {
            if (ItemList[i] != null)
            {
                ItemScores IS = ItemList[i].GetComponentInChildren<ItemScores>();
                if (!IS.Running)
                {
                    if (player.transform.position.x - ItemList[i].transform.position.x > 28 * Count)
                    {
                        Destroy(ItemList[i]);
                        ItemList.RemoveAt(i);
                    }
                }
            }
            else
            {
                ItemList.RemoveAt(i);
            }
        }
        // Forces a full garbage collection every time a segment is added.
        System.GC.Collect();

    }
    #endregion
    #region 加载Prefab
    /// <summary>
    /// Returns the cached prefab for a Resources path and loads it synchronously on a miss. The
    /// result is cached even when Resources.Load finds nothing, so a bad path keeps returning null
    /// without retrying the load.
    /// </summary>
    private GameObject GetPreObj(string key)
    {
        GameObject res = null;
        //根据 Key获取已经加载的预设对象
        if (preList.ContainsKey(key))
        {
            res = preList[key];
        }
        else
            //加载预设
        {
            res = Resources.Load(key) as GameObject;
            preList.Add(key, res);
        }
        return res;
    }
    /// <summary>
    /// A second call made before the first load finishes starts a second coroutine. The re-check in
    /// LoadObj keeps Dictionary.Add from throwing on the duplicate key.
    /// </summary>
    private void PreloadObj(string key)
    {
        if (!preList.ContainsKey(key))
            StartCoroutine(LoadObj(key));
    }
    IEnumerator LoadObj(string key)
    {
        // Waits one frame before loading. If GetPreObj loads the same key in the meantime, the
        // check below skips the add.
        yield return 0;
        //加载预设
        GameObject obj = Resources.Load(key) as GameObject;
        if (!preList.ContainsKey(key))
            preList.Add(key, obj);

    }
    #endregion
    #region 生成场景
    private void BuildScenes(Vector3 pos, string key)
    {
        if (!StaticInfo.Profile.isOpenEffect)
            return;
    }
    #endregion

    #region 障碍
    /// <summary>
    /// Skipped while paused or during a gold run. Otherwise the distance is passed to the
    /// FollowCarmera_x under UFOPoint, and nothing happens if either one is missing.
    /// </summary>
    private void UFOAttack(float d)
    {
        if (StaticInfo.IsGamePause)
            return;
        if (IsGold)
            return;
        if (UFOPoint != null)
        {
            FollowCarmera_x fc = UFOPoint.GetComponentInChildren<FollowCarmera_x>();
            if (fc != null)
            {
                fc.UFO_Attack(d);
            }
        }
    }
    #endregion
    #region 生成障碍
    /// <summary>
    /// Places the trap at distance units ahead of the player's current x, at y 0 and the player's
    /// z. The spot therefore depends on where the player is when the call is made, not on the
    /// segment.
    /// </summary>
    private void CreateYunshi(float distance, string key)
    {
        if (StaticInfo.IsGamePause)
            return;
        GameObject YunShi = null;
        YunShi = Instantiate(GetPreObj(key)) as GameObject;
        YunShi.transform.position = new Vector3(player.transform.position.x + distance, 0,
            player.transform.position.z);

        DestoryObjList.Add(YunShi);
        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_Gaming_Warning");
        }
    }
    /// <summary>
    /// Called every 100 unpaused frames. The counter resets first, so a roll skipped for a pause or
    /// a gold run still waits another 100 frames.
    /// </summary>
    private void CreateYunshi_R()
    {
        trapFrameCount = 0;
        if (StaticInfo.IsGamePause)
            return;
        if (IsGold)
            return;
        if (lv.RandomTrapFile.Count > 0)
        {
            // Each call creates a new generator seeded from a fresh Guid's hash, so calls made
            // close together do not share a time-based seed.
            System.Random r = new System.Random(Guid.NewGuid().GetHashCode());
            int res = r.Next(1, 101);
            // Fires on a 1 to 100 roll at or below RandomTrapProbability + TrapUp. For example, 20
            // + 5 fires on rolls 1 to 25.
            if (res <= lv.RandomTrapProbability + TrapUp)
            {

                GameObject YunShi = null;
                // The trap file is chosen from the same roll. For example, a roll of 7 with 3
                // files picks index 1.
                YunShi = Instantiate(GetPreObj(lv.RandomTrapFile[res % lv.RandomTrapFile.Count])) as GameObject;
                YunShi.transform.position = new Vector3(player.transform.position.x + lv.RandomTrapDistance, 0,
                    player.transform.position.z);
                DestoryObjList.Add(YunShi);
                if (StaticInfo.ScenesMusic != null)
                {
                    StaticInfo.ScenesMusic.Play("SE_Gaming_Warning");
                }
            }
            // Random levels make a second, independent roll at the same chance for a UFO attack 20
            // units out.
            if (lv.IsRandom)
            {
                res = r.Next(1, 101);
                if (res <= lv.RandomTrapProbability + TrapUp)
                {
                    UFOAttack(20);
                }
            }

        }
    }
    #endregion

    #region 生成路段
    /// <summary>
    /// Builds the next configured road, the first at the prefab's own position and later ones at
    /// the previous segment's EndPos, then anchors its items, prompts, start and end handling and
    /// trap to the segment's start x. If the previous segment has no RoadStatus on its root,
    /// nothing is instantiated, startPos stays at zero for the steps below, and RoadCount still
    /// advances.
    /// </summary>
    void BuildRoad(RoadModel r)
    {
        #region 将路段按照对应的坐标实例化对象
        GameObject pre = GetPreObj(r.FileName);//通过路径加载Prefab
        Vector3 startPos = Vector3.zero;
        GameObject GO = null;
        if (RoadCount == 0)
        {
            GO = Instantiate(pre) as GameObject;
            RoadList.Add(GO);
            startPos = GO.transform.position;

        }
        else
        {
            //获取上一个路段
            GameObject lastRoad = RoadList[RoadList.Count - 1];
            RoadStatus lastStatus = lastRoad.GetComponent<RoadStatus>();
            if (lastStatus != null)
            {
                GO = Instantiate(pre) as GameObject;
                startPos = lastStatus.EndPos.transform.position;
                RoadStatus newStatus = GO.GetComponentInChildren<RoadStatus>();
                // Only trap segments take the per-road trigger distance. Other segments keep the
                // prefab's Distance.
                if (newStatus.HasTrap)
                {
                    newStatus.Distance = r.RTrapDistance;
                }
                GO.transform.position = startPos; //获取障碍位置，并赋值给新对象
                RoadList.Add(GO);
            }
        }
        #endregion


        #region 创建障碍物品
        if (GO != null)
        {
            CreateItem(GO.GetComponentInChildren<RoadStatus>(), r);
        }
        #endregion

        if (!r.IsSafe)
        {
            GameUI.CreateDangerousTip();
        }
        //移动速度评价
        if (r.Evaluate > 0)
        {
            // The marker sits at the segment's start x, so the prompt fires as the player enters
            // the segment.
            EvaluateList.Add(new EvaluateModel() { Evaluate = r.Evaluate, HasTriggered = false, PosX = startPos.x });
        }

        if (r.UFO)
        {
            UFOAttack(r.UFODistance);
        }

        if (r.Fly)
        {
            EvaluateList.Add(new EvaluateModel() { Evaluate = 100, HasTriggered = false, PosX = startPos.x });
        }
        if (!string.IsNullOrEmpty(r.BirdEvent))
        {

            // The bird event fires BirdYard units past the segment start. For example, a start x
            // of 200 with BirdYard 15 fires at x 215.
            BirdEventList.Add(new BirdEventModel() { EventName = r.BirdEvent, IsSlow = r.BirdSlow, HasTriggered = false, NoText = r.NoText, PosX = startPos.x + r.BirdYard });

        }


        // Places the player 1 unit above the segment start, the ghost car 2 units behind it at
        // fixed y 1.7 and z 4, and feng 30 units behind the player for the DaBaiSha tag or 10
        // units otherwise.
        if (r.IsStartPos)
        {
            //初始化角色坐标
            StaticInfo.Player.transform.position = new
                Vector3(startPos.x, startPos.y + 1, startPos.z);
            if (StaticInfo.GhostCar != null)
            {
                StaticInfo.GhostCar.transform.position = new Vector3(startPos.x - 2, 1.7f, 4);
            }


            if (feng != null)
            {
                if (feng.tag == "DaBaiSha")
                {
                    feng.transform.position = new Vector3(player.transform.position.x - 30, 0, 0);
                }
                else
                {
                    feng.transform.position = new Vector3(player.transform.position.x - 10, 0, 0);
                }
            }
        }

        //结束位置
        if (r.IsEndPos)
        {
            // Handlers receive the end segment's start x, and the end building is placed at that
            // same point.
            if (OnArrive != null)
                OnArrive(startPos.x);//发布到达终点的事件
            GameObject tEnd = Instantiate(PreEndBuilding) as GameObject;
            tEnd.transform.position = startPos;

        }

        //障碍物件
        if (!string.IsNullOrEmpty(r.EventName))
        {
            //指定生成
            CreateYunshi(r.TrapDistance, r.EventName);
        }
        // Advanced last, so the RoadCount == 0 test above identifies the first build and RoadCount
        // afterwards indexes the next configured road.
        RoadCount++;
    }

    #region 创建障碍方法
    /// <summary>
    /// Places each non-empty slot Pn at the segment's point pn, raised by Offsetn. Empty slots are
    /// skipped on their own, without affecting the other slots.
    /// </summary>
    void CreateItem(RoadStatus rs, RoadModel rm)
    {
        if (!string.IsNullOrEmpty(rm.P1))
        {
            SetItemPos(rs.GetPoint(1), GetPreObj(rm.P1), rm.Offset1);
        }
        if (!string.IsNullOrEmpty(rm.P2))
        {
            SetItemPos(rs.GetPoint(2), GetPreObj(rm.P2), rm.Offset2);
        }
        if (!string.IsNullOrEmpty(rm.P3))
        {
            SetItemPos(rs.GetPoint(3), GetPreObj(rm.P3), rm.Offset3);
        }
        if (!string.IsNullOrEmpty(rm.P4))
        {
            SetItemPos(rs.GetPoint(4), GetPreObj(rm.P4), rm.Offset4);
        }
        if (!string.IsNullOrEmpty(rm.P5))
        {
            SetItemPos(rs.GetPoint(5), GetPreObj(rm.P5), rm.Offset5);
        }
        if (!string.IsNullOrEmpty(rm.P6))
        {
            SetItemPos(rs.GetPoint(6), GetPreObj(rm.P6), rm.Offset6);
        }
        if (!string.IsNullOrEmpty(rm.P7))
        {
            SetItemPos(rs.GetPoint(7), GetPreObj(rm.P7), rm.Offset7);
        }
        if (!string.IsNullOrEmpty(rm.P8))
        {
            SetItemPos(rs.GetPoint(8), GetPreObj(rm.P8), rm.Offset8);
        }
    }
    /// <summary>
    /// Does the same placement from eight explicit prefab paths with no offset. Null or empty paths
    /// leave that slot bare.
    /// </summary>
    void CreateItem(RoadStatus rs, string P1, string P2, string P3, string P4, string P5, string P6, string P7, string P8)
    {
        if (!string.IsNullOrEmpty(P1))
        {
            SetItemPos(rs.GetPoint(1), GetPreObj(P1), 0);
        }
        if (!string.IsNullOrEmpty(P2))
        {
            SetItemPos(rs.GetPoint(2), GetPreObj(P2), 0);
        }
        if (!string.IsNullOrEmpty(P3))
        {
            SetItemPos(rs.GetPoint(3), GetPreObj(P3), 0);
        }
        if (!string.IsNullOrEmpty(P4))
        {
            SetItemPos(rs.GetPoint(4), GetPreObj(P4), 0);
        }
        if (!string.IsNullOrEmpty(P5))
        {
            SetItemPos(rs.GetPoint(5), GetPreObj(P5), 0);
        }
        if (!string.IsNullOrEmpty(P6))
        {
            SetItemPos(rs.GetPoint(6), GetPreObj(P6), 0);
        }
        if (!string.IsNullOrEmpty(P7))
        {
            SetItemPos(rs.GetPoint(7), GetPreObj(P7), 0);
        }
        if (!string.IsNullOrEmpty(P8))
        {
            SetItemPos(rs.GetPoint(8), GetPreObj(P8), 0);
        }
    }
    /// <summary>
    /// Raises the item by offset on y, hands it the gold target points when it has ItemScores, and
    /// tracks it in ItemList so GC_GameObj can remove it.
    /// </summary>
    void SetItemPos(Vector3 pos, GameObject pre, float offset)
    {
        GameObject go = Instantiate(pre) as GameObject;
        go.transform.position = new Vector3(pos.x, pos.y + offset, pos.z);
        ItemScores Itemscore = go.GetComponentInChildren<ItemScores>();
        if (Itemscore != null)
        {
            Itemscore.GoldEffPoint = GoldEFFPoint;
            Itemscore.GoldPoint = GoldPoint;
        }
        ItemList.Add(go);
    }
    /// <summary>
    /// Shows at most one tip, and only when key matches the file name of some road in the dangerous
    /// pool.
    /// </summary>
    void CheckShowRoadTip(string key)
    {
        foreach (RoadModel r in DanRoad)
        {
            if (r.FileName == key)
            {
                GameUI.CreateDangerousTip();
                break;
            }
        }
    }
    #endregion

    #endregion

    #region 生成随机路段
    /// <summary>
    /// Picks the file name for the next random road. It first updates the gold-run state from
    /// RoadCount and GoldCount. Outside a gold run it then recomputes DanUp and TrapUp and rolls 1
    /// to 100 against DanStart + DanUp to choose a pool; in a gold run only safe roads are drawn.
    /// CheckStraight can reject the candidate and call back in here, which reruns every step.
    /// </summary>
    string RandomKey()
    {
        System.Random r = new System.Random(Guid.NewGuid().GetHashCode());
        int res = r.Next(1, 101);
        // A gold run starts when RoadCount is a positive multiple of lv.GoldRoad, for example at
        // 10, 20 and 30 with GoldRoad 10.
        if (RoadCount > 0 && RoadCount % lv.GoldRoad == 0)
        {
            IsGold = true;
        }

        if (GoldCount >= lv.GoldLength)
        {
            IsGold = false;
            GoldCount = 0;
            infiniteLevel++;
            if (NewMission != null)
                NewMission();//发布新一轮任务生成
        }
        if (!IsGold)
        {
            // With RoadCount 20 and LevelLength 10, l is 2, so DanUp becomes twice lv.DanUp. Both
            // DanUp and TrapUp keep their last values through a gold run.
            float l = RoadCount / lv.LevelLength;
            DanUp = l * lv.DanUp;
            TrapUp = l * lv.TrapUp;

            if (res <= lv.DanStart + DanUp)
            {
                res = r.Next(0, DanRoad.Count);

                return CheckStraight(DanRoad[res]);
            }
            else
            {
                res = r.Next(0, SafeRoad.Count);

                return CheckStraight(SafeRoad[res]);
            }
        }
        else
        {
            res = r.Next(0, SafeRoad.Count);

            return CheckStraight(SafeRoad[res]);
        }

    }
    /// <summary>
    /// Rejects a candidate whose type has already been picked MaxStraight times in a row (type 0)
    /// or MaxSlope times in a row (other types), or whose file equals NextRoadName, and re-rolls it
    /// through RandomKey. A candidate rejected for run length is also preloaded. For example, with
    /// MaxStraight 3, straight candidates are refused after three straights until a slope is
    /// accepted. During Init NextRoadName is still empty, so only the run limits apply to those
    /// picks.
    /// </summary>
    string CheckStraight(RoadModel rm)
    {
        if (rm.RoadType == 0)
        {
            if (StraightCount >= lv.MaxStraight)
            {
                //不能使用重复的路段
                PreloadObj(rm.FileName);
                return RandomKey();
            }
            else
            {
                if (!string.IsNullOrEmpty(NextRoadName))
                {
                    if (NextRoadName == rm.FileName)
                    {
                        return RandomKey();
                    }
                }
                if (IsGold)
                    GoldCount++;
                StraightCount++;
                SlopeCount = 0;
                return rm.FileName;
            }
        }
        else
        {
            if (SlopeCount >= lv.MaxSlope)
            {
                //不能使用重复的路段
                PreloadObj(rm.FileName);
                return RandomKey();
            }
            else
            {
                if (!string.IsNullOrEmpty(NextRoadName))
                {
                    if (NextRoadName == rm.FileName)
                    {
                        return RandomKey();
                    }
                }
                if (IsGold)
                    GoldCount++;
                SlopeCount++;
                StraightCount = 0;
                return rm.FileName;
            }
        }
    }
    /// <summary>
    /// Places the new segment at the previous segment's EndPos, or at the prefab's position when
    /// RoadList is empty. It then rolls and places eight item slots, and on the third road built it
    /// sets the start positions the same way BuildRoad does for IsStartPos.
    /// </summary>
    void BuildRandomRoad(string key)
    {

        #region 将路段按照对应的坐标实例化对象
        GameObject pre = GetPreObj(key);//通过路径加载Prefab
        Vector3 startPos = Vector3.zero;
        GameObject GO = null;
        if (RoadList.Count == 0)
        {
            GO = Instantiate(pre) as GameObject;
            RoadList.Add(GO);
            startPos = GO.transform.position;

        }
        else
        {
            //获取上一个路段
            GameObject lastRoad = RoadList[RoadList.Count - 1];
            RoadStatus lastStatus = lastRoad.GetComponent<RoadStatus>();
            if (lastStatus != null)
            {
                GO = Instantiate(pre) as GameObject;
                startPos = lastStatus.EndPos.transform.position;


                GO.transform.position = startPos; //获取障碍位置，并赋值给新对象

                RoadList.Add(GO);
            }
        }
        #endregion


        //将关卡分段随机加载障碍
        //生成随机物品
        RoadStatus rs = GO.GetComponentInChildren<RoadStatus>();

        List<string> itemNames = new List<string>();
        if (IsGold)
        {
            // The gold-run table makes one 1 to 100 roll per slot. Rolls 1 to 5 pick
            // ItemPreList[roll]; 6 picks index 0 in slots 0 to 3 and index 6 in later slots; 7
            // goes to the rare check; 8 to 100 give index 0.
            int rollLimit = 101;
            int rareHit = 7;


            // Shrinks by 20 per completed gold run. At infiniteLevel 2 it is 60, so a roll of 7
            // needs a second roll in 1 to 59 to equal 7. From infiniteLevel 5 on it is zero or
            // less, and every roll of 7 gives index 7.
            int overflow = 100 - infiniteLevel * 20;
            System.Random r = new System.Random(Guid.NewGuid().GetHashCode());
            for (int i = 0; i < 8; i++)
            {
                int res = r.Next(1, rollLimit);


                if (res < 7)
                {

                    if (res == 6 && i <= 3)
                    {
                        itemNames.Add(ItemPreList[0]);

                    }
                    else
                    {
                        itemNames.Add(ItemPreList[res]);
                    }

                }
                else if (res == 7)
                {
                    if (overflow > 0)
                    {
                        int rareRoll = r.Next(1, overflow);

                        if (rareRoll == rareHit)
                        {
                            itemNames.Add(ItemPreList[7]);
                        }
                        else
                        {
                            itemNames.Add(ItemPreList[0]);
                        }
                    }
                    else
                    {
                        itemNames.Add(ItemPreList[7]);
                    }
                }
                else
                {
                    itemNames.Add(ItemPreList[0]);
                }
            }
        }
        else
        {

            int rollLimit = 101;


            // Outside gold runs each slot is filled with a chance of 10 + 10 * infiniteLevel
            // percent, for example 30 at infiniteLevel 2. From infiniteLevel 9 on every slot is
            // filled.
            int goldChance = 10 + infiniteLevel * 10;
            System.Random r = new System.Random(Guid.NewGuid().GetHashCode());
            for (int i = 0; i < 8; i++)
            {
                int res = r.Next(1, rollLimit);

                if (i <= 3)
                {
                    if (res <= goldChance)
                    {

                        itemNames.Add(ItemPreList[0]);
                    }
                    else
                    {
                        itemNames.Add(string.Empty);
                    }
                }
                else
                {
                    if (res <= goldChance)
                    {
                        // In slots 4 to 7, a winning roll that is a multiple of 10 gives index 6
                        // instead of index 0. At infiniteLevel 0, only a roll of 10 does this.
                        if (res % 10 == 0)
                        {
                            itemNames.Add(ItemPreList[6]);
                        }
                        else
                        {
                            itemNames.Add(ItemPreList[0]);
                        }
                    }
                    else
                    {
                        itemNames.Add(string.Empty);
                    }

                }

            }
        }

        // Straight segments use all eight points. Other types fill only p1 and p5 to p8.
        if (rs.Type == RoadStatus.RoadType.Straight)
        {



            CreateItem(rs, itemNames[0], itemNames[1], itemNames[2], itemNames[3], itemNames[4], itemNames[5], itemNames[6], itemNames[7]);
        }
        else
        {



            CreateItem(rs, itemNames[0], null, null, null, itemNames[4], itemNames[5], itemNames[6], itemNames[7]);
        }
        // RoadCount only grows, so this runs once, for the third road built during Init.
        if (RoadCount == 2)
        {
            //初始化角色坐标
            StaticInfo.Player.transform.position = new
                Vector3(startPos.x, startPos.y + 1, startPos.z);
            if (StaticInfo.GhostCar != null)
            {
                StaticInfo.GhostCar.transform.position = new Vector3(startPos.x - 2, 1.7f, 4);
            }


            if (feng != null)
            {
                if (feng.tag == "DaBaiSha")
                {
                    feng.transform.position = new Vector3(player.transform.position.x - 30, 0, 0);
                }
                else
                {
                    feng.transform.position = new Vector3(player.transform.position.x - 10, 0, 0);
                }
            }
        }

        RoadCount++;
    }


    #endregion
}
