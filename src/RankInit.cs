/*
 * Builds a scrolling leaderboard from the saved profile's rank list and handles rank and daily
 * rewards. RankModel holds one entry, and sorting orders entries by Journey, highest first. On
 * Start, RankInit writes the player's current distance into their entry, sorts the list and fills
 * the UIScrollList with one row per entry, using myRank for the player and otherRank for the
 * others. It also grants a one-time coin reward for a top-three place and saves the list back.
 * Each frame it checks for a new calendar day, which advances every entry's Journey and sets
 * isClickEveryDay, and that flag picks everyDayBtn's tint. The reward tips share curRewardTip and
 * are removed through DestroyRewardTip.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RankModel : System.IComparable<RankModel>
{
    public int Journey
    {
        get;
        set;
    }
    public int GrowUpValue
    {
        get;
        set;
    }
    public string Name
    {
        get;
        set;
    }    
    public int PhotoId
    {
        get;
        set;
    }
    public bool IsPlayer
    {
        get;
        set;
    }
    public int CarIndex
    {
        get;
        set;
    }
    /// <summary>
    /// 1-based position, written in Start after sorting.
    /// </summary>
    public int Num
    {
        get;
        set;
    }
    /// <summary>
    /// Called once per new day, e.g. Journey 100 with GrowUpValue 20 becomes 120.
    /// </summary>
    public void UpdateJourney()
    {
        Journey += GrowUpValue;
    }
    /// <summary>
    /// Compares other against this, which reverses the natural order: with Journeys 30 and 10, the
    /// entry with 30 sorts first.
    /// </summary>
    public  int CompareTo(RankModel other)
    {
        return other.Journey.CompareTo(this.Journey);
    }
}
public class RankInit : MonoBehaviour
{

    public GameObject parent;
    public GameObject[] heads;
    public GameObject curPlayerRank;
    public RankEvent rankEvent;
 
    public UIScrollList list;
  
    public GameObject myRank;
    public GameObject otherRank;
    
    /// <summary>
    /// Row objects indexed the same way as the sorted rankModelList.
    /// </summary>
    GameObject[] curRankFrame;
    public static int listCount = 50;
   
    public GameObject not;
    public GameObject up;
    public GameObject down;
   
    List<RankModel> rankModelList;
   
    public GameObject rewardTip;
    GameObject curRewardTip;

    public GameObject everyDayBtn;
    /// <summary>
    /// Set true by UpdateEverydayReward on a new day; Update uses it to choose everyDayBtn's
    /// colour.
    /// </summary>
    public static bool isClickEveryDay;
    public static int tomorrowDay;

    // Use this for initialization
 
    void Start()
    {
        // These labels fill the fixed player panel outside the scroll list.
        SpriteText curPlayerRankJourney = curPlayerRank.transform.FindChild("JourneyFont").GetComponent<SpriteText>();
        SpriteText curPlayerRankName = curPlayerRank.transform.FindChild("NameFont").GetComponent<SpriteText>();
        SpriteText curPlayerRankNum = curPlayerRank.transform.FindChild("NumFont").GetComponent<SpriteText>();
        if (StaticInfo.Profile != null)
        {
            rankModelList =  StaticInfo.Profile.RankList;
            for (int i = 0; i < rankModelList.Count; i++)
            {
                if (rankModelList[i].IsPlayer)
                {
                    // The stored journey is replaced by the current distance before sorting, so
                    // the player's rank reflects the latest run.
                    rankModelList[i].Journey = StaticInfo.Profile.playerDistance;
                    curPlayerRankName.Text = rankModelList[i].Name;
                    curPlayerRankJourney.Text = rankModelList[i].Journey.ToString();
                }
            }
            // After List.Sort uses CompareTo, index 0 holds the highest Journey.
            rankModelList.Sort();
        }
        curRankFrame = new GameObject[rankModelList.Count];
        int index = 0;
        if (StaticInfo.Profile != null)
        {
     
            for (int i = 0; i < rankModelList.Count; i++)
            {

                UIListItem frame = null;
                if (rankModelList[i].IsPlayer)
                {
                    frame = list.CreateItem(myRank);
                    // index is the player's 1-based rank, shown on the fixed panel.
                    index = i + 1;
                    curPlayerRankNum.Text = index.ToString();
                    // Places 1 to 3 give 5000, 3000 or 2000 coins. Each flag is cleared and saved
                    // before the tip appears, so each reward is paid once, e.g. a player at i == 1
                    // with isRankSecondReward true gets 3000.
                    if (i == 0)
                    {
                  
                        if (StaticInfo.Profile.isRankFirstReward)
                        {
                            StaticInfo.Profile.Coins += 5000;
                            StaticInfo.Profile.isRankFirstReward = false;
                            FileOperation.SaveProfile();
                            CreateRankReward(5000);
                        } 
                    }
                    else if (i == 1)
                    {
                  
                        if (StaticInfo.Profile.isRankSecondReward)
                        {
                            StaticInfo.Profile.Coins += 3000;
                            StaticInfo.Profile.isRankSecondReward = false;
                            FileOperation.SaveProfile();
                            CreateRankReward(3000);
                        }
                    }
                    else if (i == 2)
                    {
                      
                        if (StaticInfo.Profile.isRankThirdlyReward)
                        {
                            StaticInfo.Profile.Coins += 2000;
                            StaticInfo.Profile.isRankThirdlyReward = false;
                            FileOperation.SaveProfile();
                            CreateRankReward(2000);
                        }
                    }
                }
                else
                {
               
                    frame = list.CreateItem(otherRank);
                }

                // Appending the index gives each row a distinct object name.
                frame.name = frame.name + i;
                curRankFrame[i] = frame.gameObject;
                Transform trans = frame.gameObject.transform;
                SpriteText journey = trans.FindChild("JourneyFont").GetComponent<SpriteText>();
                SpriteText name = trans.FindChild("NameFont").GetComponent<SpriteText>();
                SpriteText num = trans.FindChild("NumFont").GetComponent<SpriteText>();
                name.Text = rankModelList[i].Name;
                journey.Text = rankModelList[i].Journey.ToString();
                rankModelList[i].Num = i + 1;
                num.Text = (i+1).ToString() ;
               
                GameObject curHead = null;
                // PhotoId 100 maps to the last prefab in heads; other ids are 1-based, e.g.
                // PhotoId 3 uses heads[2].
                if (rankModelList[i].PhotoId == 100)
                {
                    curHead = (GameObject)Instantiate(heads[heads.Length-1]);
                }
                else
                {
                    curHead = (GameObject)Instantiate(heads[rankModelList[i].PhotoId - 1]);
                }
                
      
                // The head is placed 19 units left of the row and 1 unit toward the camera on z,
                // then parented with its scale reset to 1.
                curHead.transform.position = curRankFrame[i].transform.position + new Vector3(-19, 0.2f, -1);
                curHead.transform.parent = curRankFrame[i].transform;
                curHead.transform.localScale = new Vector3(1f, 1f, 1f);
                // The not object is placed 23 units to the right of the same row.
                GameObject curNot = (GameObject)Instantiate(not);
                curNot.transform.position = curRankFrame[i].transform.position + new Vector3(23, 0f, -1);
                curNot.transform.parent = curRankFrame[i].transform;
            }

            // Saves the sorted order, the Num values and the player's refreshed Journey.
            StaticInfo.Profile.RankList = rankModelList;
            FileOperation.SaveProfile();
        }
        // Runs the new-day check once before the first Update.
        UpdateEverydayReward();
        // Frees loaded assets that nothing references any more.
        Resources.UnloadUnusedAssets();
        
    }

    void Update()
    {
        // Checked every frame; while the day is unchanged it only compares two integers.
        UpdateEverydayReward();
        if (isClickEveryDay)
        {
            everyDayBtn.renderer.material.color = (new Color(0.5f, 0.5f, 0.5f, 1));
        }
        else
        {
            everyDayBtn.renderer.material.color = (new Color(0.2f, 0.2f, 0.2f, 1));
        }
    }
    /// <summary>
    /// When today reaches the stored TomorrowDay, or falls more than one below it, TomorrowDay
    /// becomes today plus one. For example, with TomorrowDay 16, day 16 runs it and stores 17,
    /// while day 15 does nothing. With TomorrowDay 31, day 2 runs it because 2 &lt; 30.
    /// </summary>
    public void UpdateEverydayReward()
    {
        if (StaticInfo.Profile != null)
        {
            System.DateTime currentTime = System.DateTime.Now;
            // Day-of-month values go from 1 to 31, so after the last day TomorrowDay would be 32
            // and Day would never reach it. A day more than one below TomorrowDay means the month
            // has changed since.
            if (currentTime.Day >= StaticInfo.Profile.TomorrowDay || currentTime.Day < StaticInfo.Profile.TomorrowDay - 1)
            {
                StaticInfo.Profile.TomorrowDay = currentTime.Day;
                StaticInfo.Profile.TomorrowDay++;
                // Every entry, the player's included, gains its GrowUpValue once per new day.
                for (int i = 0; i < StaticInfo.Profile.RankList.Count; i++)
                {
                    StaticInfo.Profile.RankList[i].UpdateJourney();
                }
                isClickEveryDay = true;
                FileOperation.SaveProfile();
            }
        }
    }
    /// <summary>
    /// Shows a coin-only reward tip, but only when no tip is currently shown. Its button sends the
    /// click to rankEvent's EZRewardTip.
    /// </summary>
    public void CreateRankReward(int money)
    {
        if (curRewardTip == null)
        {
            curRewardTip = (GameObject)Instantiate(rewardTip);
            curRewardTip.transform.position = new Vector3(0, 0f, 5f);
            curRewardTip.transform.parent = (parent.transform);

            GameObject tip = curRewardTip.transform.FindChild("Ranking_RewardTip").gameObject;
            SpriteText reward = tip.transform.FindChild("RewardFont").GetComponent<SpriteText>();
            // The gem icon is hidden because this reward is coins.
            tip.transform.FindChild("Ranking_Gem").gameObject.SetActiveRecursively(false);
                    
            reward.Text = "金币+" + money.ToString();

            UIButton uiBtn = curRewardTip.GetComponent<UIButton>();
            uiBtn.scriptWithMethodToInvoke = rankEvent;
            uiBtn.methodToInvoke = "EZRewardTip";
        }
    }
    /// <summary>
    /// The caller supplies the object whose EZRewardTip handles the click. Unlike CreateRankReward,
    /// this creates a tip on every call and points curRewardTip at the newest one.
    /// </summary>
    public void EveryDayReward(MonoBehaviour re)
    {
        curRewardTip = (GameObject)Instantiate(rewardTip);
        curRewardTip.transform.position = new Vector3(0, 0f, 5f);
        curRewardTip.transform.parent = (parent.transform);

        GameObject tip = curRewardTip.transform.FindChild("Ranking_RewardTip").gameObject;
        SpriteText reward = tip.transform.FindChild("RewardFont").GetComponent<SpriteText>();
        UIButton uiBtn = curRewardTip.GetComponent<UIButton>();
        uiBtn.scriptWithMethodToInvoke = re;
        uiBtn.methodToInvoke = "EZRewardTip";
        // Random.Range with int arguments excludes the maximum, so index is 0 to 3. An even value
        // gives 235 coins and hides the gem icon; an odd value adds one gem chosen by the index
        // and hides the money icon.
        int index = Random.Range(0, 4);
        if (index % 2 == 0)
        {

            if(StaticInfo.Profile != null)
            {
                // The coins are added only when a profile exists, but the label is set either way.
                StaticInfo.Profile.Coins += 235;
            }
            reward.Text = "金币+235";
            tip.transform.FindChild("Ranking_Gem").gameObject.SetActiveRecursively(false);
        }
        else
        {

            if (StaticInfo.Profile != null)
            {
                if (index == 0)
                {
                    StaticInfo.Profile.GreenStone++;
                    reward.Text = "绿宝石x1";
                }
                else if (index == 1)
                {
                    StaticInfo.Profile.RedStone++;
                    reward.Text = "红宝石x1";
                }
                else if (index == 2)
                {
                    StaticInfo.Profile.BlueStone++;
                    reward.Text = "蓝宝石x1";
                }
                else if (index == 3)
                {
                    StaticInfo.Profile.BlackStone++;
                    reward.Text = "黑宝石x1";
                }
            }
            tip.transform.FindChild("Ranking_Money").gameObject.SetActiveRecursively(false);
        }
        // Saves whichever reward was granted.
        FileOperation.SaveProfile();
    }
    /// <summary>
    /// Clearing the reference lets CreateRankReward show a tip again.
    /// </summary>
    public void DestroyRewardTip()
    {
        Destroy(curRewardTip);
        curRewardTip = null;
    }
}
