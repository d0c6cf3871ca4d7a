/*
 * Builds the coin shop list, handles a purchase and shows the result. Start loads one list-item
 * prefab per shop id, in an order chosen by the static typeOrder. It wires each item's buy button
 * to rmbEvent, then greys out the buttons for goods the profile already has. A purchase runs in a
 * fixed order: CreateBuyTipFrame records selectBuyId, and then BuySucceed reads it to take the
 * coins, grant the goods, grey the button, open the success frame, refresh the coin text and save
 * the profile. curBuyBtn is indexed by list position, not by shop id, so greying a button depends
 * on which order the list was built in.
 */
using UnityEngine;

public class RMBInit : MonoBehaviour {

    public GameObject parent;

    public AudioClip audioClip;

    public UIScrollList list;

    public RMBEvent rmbEvent;

    public GameObject frame;

    public GameObject side;

    public GameObject star;

    private GameObject curBuyTipFrame;

    private GameObject[] curBuyBtn;

    private GameObject curBuySucceedFrame;

    public GameObject[] props;

    public SpriteText moneyText;

    public GameObject buyTipFrame;

    public GameObject buySucceedFrame;

    private bool isBuyLevelMaxLady;

    private bool isBuyLevelMaxBoss;

    private bool isBuyLevelMaxYellow;

    public GameObject finger;

    private GameObject curFinger;

    private GameObject tempGuideObj1;

    private GameObject tempGuideObj2;

    /// <summary>
    /// Set by other screens before this object starts, to pick the list order: 1 to 4 select Order1
    /// to Order4, and any other value keeps the shop ids in order. Start resets it to 0, so the
    /// next opening uses the plain order unless it is set again.
    /// </summary>
    public static int typeOrder = 0;

    /// <summary>
    /// isGril, isBoss and isGift are set only while Start builds the list with typeOrder 2, 3 or 4.
    /// Start and BuySucceed read them to find the list positions of shop ids 6 and 7.
    /// </summary>
    private bool isGril;

    private bool isBoss;

    private bool isGift;

    /// <summary>
    /// Star count shown on the success frame for each shop id, indexed the same as buyPrices,
    /// buyTip and buyTwoTip. Every value must stay within 1..5 so levelPos[buyLevel[id]] stays in
    /// range.
    /// </summary>
    private int[] buyLevel = new int[] { 2, 3, 2, 4, 2, 4, 4, 4, 5, 3, 3, 2, 3 };

    /// <summary>
    /// Each OrderN array is a permutation of shop ids 0..12 that lists one id first and keeps the
    /// rest ascending. Entry i is the shop id shown at list position i. For example, Order4 shows
    /// id 8 first, so ids 6 and 7 move to positions 7 and 8.
    /// </summary>
    private int[] Order1 = new int[] { 3, 0, 1, 2, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
    private int[] Order2 = new int[] { 7, 0, 1, 2, 3, 4, 5, 6, 8, 9, 10, 11, 12 };
    private int[] Order3 = new int[] { 6, 0, 1, 2, 3, 4, 5, 7, 8, 9, 10, 11, 12 };
    private int[] Order4 = new int[] { 8, 0, 1, 2, 3, 4, 5, 6, 7, 9, 10, 11, 12 };

    /// <summary>
    /// X offset of the first star, indexed by star count, so that stars spaced 3 units apart are
    /// centred. For a count of 3 the stars sit at -3, 0 and 3. For a count of 5 they sit at -6
    /// through 6.
    /// </summary>
    float[] levelPos = new float[] { 0f, 0f, -1.5f, -3f, -4.5f, -6f };

    /// <summary>
    /// Heading text for the success frame, indexed by shop id.
    /// </summary>
    string[] buyTip = new string[] { "极速飞行", "制霸空中", "获得金币", "大富翁", "获得宝石箱", "超值礼包", "成为高富帅", "甄选白富美", "尊贵礼包", "自动吸金", "无视障碍", "外星人是渣", "突破极限" };

    /// <summary>
    /// Detail text for the confirmation frame, indexed by shop id. It is display text only; the
    /// amounts actually granted are set in BuySucceed.
    /// </summary>
    string[] buyTwoTip = new string[] { "火箭喷射+3", "火箭喷射+10", "金币+5000", "金币+99999", "宝石x12", "金币+30000    宝石x60    火箭喷射x20", "解锁人物“Honor”  赠送30000金币", "解锁人物“Emily”   赠送50000金币", "金币+99999   宝石x120   火箭喷射x99", "自动吸金币", "无视穿透障碍物", "免疫UFO闪电攻击", "装备强化全满" };

    /// <summary>
    /// Price in profile coins for each shop id. Start shows it on the item, and BuySucceed both
    /// checks it against Coins and subtracts it.
    /// </summary>
    int[] buyPrices = new int[] { 1500, 5000, 9999, 99998, 1200, 50000, 40000, 50000, 150000, 9999, 9999, 9999, 100000 };

    /// <summary>
    /// CreateBuySucceedFrame resets this to -1 once a success frame opens.
    /// </summary>
    public int sureBuyId = -1;
    /// <summary>
    /// Shop id of the item whose confirmation frame was opened last. BuySucceed acts on this id.
    /// </summary>
    int selectBuyId = 0;

	void Start () {
        // One entry per list position, so its length has to match the 13 items the loop creates.
        curBuyBtn = new GameObject[buyLevel.Length];
        isBuyLevelMaxLady = false;
        isBuyLevelMaxBoss = false;
        isBuyLevelMaxYellow = false;
        // In the jump-purchase guide, a finger with a larger collider is placed at a fixed spot
        // before the list is built. CreateGuideFinger then adds no second finger, because
        // curFinger is already set.
        if (StaticInfo.isGuideBuyJump)
        {
            curFinger = (GameObject)GameObject.Instantiate(finger);
            curFinger.GetComponent<BoxCollider>().size = new Vector3(250f, 100f, 0f);
            curFinger.transform.position = new Vector3(-14f, 14f, 17f);
            curFinger.transform.parent = parent.transform;
        }
        
        UIListItem temp = null;
        SpriteText tempMoney = null;
        // Each branch loads the prefab named by a shop id and writes that id's price. With
        // typeOrder 2, position 0 loads RMB_Frame7 and shows 50000.
        for (int i = 0; i < buyLevel.Length; i++)
        {     
            if (typeOrder == 1)
            {
                temp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order1[i].ToString()));
                tempMoney = temp.transform.FindChild("Money").GetComponent<SpriteText>();
                tempMoney.Text = "$" + buyPrices[Order1[i]].ToString();
            }
            else if (typeOrder == 2)
            {
                temp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order2[i].ToString()));
                isGril = true;
                tempMoney = temp.transform.FindChild("Money").GetComponent<SpriteText>();
                tempMoney.Text = "$" + buyPrices[Order2[i]].ToString();
            }
            else if (typeOrder == 3)
            {
                temp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order3[i].ToString()));
                isBoss = true;
                tempMoney = temp.transform.FindChild("Money").GetComponent<SpriteText>();
                tempMoney.Text = "$" + buyPrices[Order3[i]].ToString();
            }
            else if (typeOrder == 4)
            {
                temp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order4[i].ToString()));
                isGift = true;
                tempMoney = temp.transform.FindChild("Money").GetComponent<SpriteText>();
                tempMoney.Text = "$" + buyPrices[Order4[i]].ToString();
            }
            else
            {
                temp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + i.ToString()));
                tempMoney = temp.transform.FindChild("Money").GetComponent<SpriteText>();
                tempMoney.Text = "$" + buyPrices[i].ToString();
            }
            
            // The rocket and coin guides each point at the first list item once and then clear
            // their flag, so the finger is not shown again on a later opening.
            if (StaticInfo.isGuideBuyRocket && i == 0)
            {
                CreateGuideFinger(temp.gameObject, new Vector3(2f, -14f, -14f));
                StaticInfo.isGuideBuyRocket = false;
            }

            if (StaticInfo.isGuideBuyMoney && i == 0)
            {
                CreateGuideFinger(temp.gameObject, new Vector3(2f, -14f, -14f));
                StaticInfo.isGuideBuyMoney = false;
            }

            // The buy button and the whole item both report to rmbEvent. The stored button is the
            // one BuyFinish later tints.
            curBuyBtn[i] = temp.gameObject.transform.FindChild("RMB_Buy").gameObject;
            UIButton buyButton = curBuyBtn[i].GetComponent<UIButton>();
            buyButton.scriptWithMethodToInvoke = rmbEvent;

            UIButton itemButton = temp.GetComponent<UIButton>();
            itemButton.scriptWithMethodToInvoke = rmbEvent;
        }

        typeOrder = 0;

        // Shop ids 6 and 7 sit at different list positions in each order, so the position to grey
        // is chosen from the flags. Id 6 is at position 7 with Order4 or Order2, 0 with Order3,
        // and 6 otherwise. Id 7 is at 8, 7 or 0 with Order4, Order3 or Order2, and 7 otherwise.
        if (StaticInfo.Profile != null)
        {
            if (StaticInfo.Profile.HasBossCar == false)
            {
                if (isGift == true)
                {
                    BuyFinish(7);
                }
                else if (isBoss == true)
                {
                    BuyFinish(0);
                }
                else if (isGril == true)
                {
                    BuyFinish(7);
                }
                else
                {
                    BuyFinish(6);
                }
            }

            if (StaticInfo.Profile.HasLadyCar == false)
            {
                if (isGift == true)
                {
                    BuyFinish(8);
                }
                else if (isBoss == true)
                {
                    BuyFinish(7);
                }
                else if (isGril == true)
                {
                    BuyFinish(0);
                }
                else
                {
                    BuyFinish(7);
                }
            }

            // Ids 9 to 12 are at the same list position in every order, so the id can be passed to
            // BuyFinish directly.
            if (StaticInfo.Profile.isOpenMagnet == true)
            {
                BuyFinish(9);
            }

            if (StaticInfo.Profile.isOpenThroughwall == true)
            {
                BuyFinish(10);
            }

            if (StaticInfo.Profile.isOpenImmuneSubSpeep == true)
            {
                BuyFinish(11);
            }

            // Rows are car indices and columns are four upgrade levels. The chosen car counts as
            // maxed only when all four are 5. In that case its flag is set and the id 12 button is
            // greyed.
            int[,] tempLevel = StaticInfo.Profile.Strengthenlevels;

            if (tempLevel[SelectPlayerInit.curSelectStrengthenCar, 0] == 5 &&
                tempLevel[SelectPlayerInit.curSelectStrengthenCar, 1] == 5 &&
                tempLevel[SelectPlayerInit.curSelectStrengthenCar, 2] == 5 &&
                tempLevel[SelectPlayerInit.curSelectStrengthenCar, 3] == 5)
            {
                switch (SelectPlayerInit.curSelectStrengthenCar)
                {
                    case 0:
                        isBuyLevelMaxLady = true;
                        BuyFinish(12);
                        break;
                    case 1:
                        isBuyLevelMaxYellow = true;
                        BuyFinish(12);
                        break;
                    case 2:
                        isBuyLevelMaxBoss = true;
                        BuyFinish(12);
                        break;
                }
            }
            else
            {
                // When the levels are not all 5, car 0 and car 2 still get the id 12 button
                // greyed, and their flag set, if HasLadyCar or HasBossCar respectively is true.
                // Car 1 gets neither.
                switch (SelectPlayerInit.curSelectStrengthenCar)
                {
                    case 0:
                        if (StaticInfo.Profile.HasLadyCar == true)
                        {
                            isBuyLevelMaxLady = true;
                            BuyFinish(12);
                        }
                        break;
                    case 1:

                        break;
                    case 2:
                        if (StaticInfo.Profile.HasBossCar == true)
                        {
                            isBuyLevelMaxBoss = true;
                            BuyFinish(12);
                        }
                        break;
                }
            }
        }

        // Runs after the list is built, and does nothing when no profile is loaded.
        ResetMoneyText();

        // Frees the list prefabs fetched by Resources.Load that are no longer referenced once
        // their copies are in the list.
        Resources.UnloadUnusedAssets();
	}

    /// <summary>
    /// Tints the buy button at list position id dark grey as a visual mark. The button stays wired
    /// to rmbEvent.
    /// </summary>
    void BuyFinish(int id)
    {
        curBuyBtn[id].renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    /// <summary>
    /// Adds at most one finger: it does nothing while curFinger exists. The finger is parented to
    /// the item, offset by pos from the item's position. The item's buy button is moved to z 13.
    /// </summary>
    public void CreateGuideFinger(GameObject parent, Vector3 pos)
    {
        if (curFinger == null)
        {
            curFinger = (GameObject)GameObject.Instantiate(finger);
            curFinger.transform.position = parent.transform.position + pos;
            curFinger.transform.parent = parent.transform;
            GameObject button = parent.transform.FindChild("RMB_Buy").gameObject;
            Vector3 tempPos = button.transform.position;
            tempPos.z = 13f;
            button.transform.position = tempPos;
        }
    }

	void Update () {
        
	}

    public void ResetMoneyText()
    {
        if(StaticInfo.Profile != null)
        {
            moneyText.Text = StaticInfo.Profile.Coins.ToString();
        }
    }

    /// <summary>
    /// Opens a confirmation frame under parent showing the detail text for id, with its yes and no
    /// buttons calling EZBuyYes and EZBuyNo on rmbEvent. Every call creates a new frame and
    /// overwrites curBuyTipFrame.
    /// </summary>
    public void CreateBuyTipFrame(int id)
    {
        curBuyTipFrame = (GameObject)GameObject.Instantiate(buyTipFrame);
        curBuyTipFrame.transform.parent = parent.transform;
        SpriteText tip = curBuyTipFrame.transform.GetChild(0).FindChild("BuyTipLanguage").GetComponent<SpriteText>();
        tip.Text = buyTwoTip[id];
        UIButton yesButton = curBuyTipFrame.transform.GetChild(0).FindChild("BuyYes").GetComponent<UIButton>();
        yesButton.scriptWithMethodToInvoke = rmbEvent;
        yesButton.methodToInvoke = "EZBuyYes";
        UIButton noButton = curBuyTipFrame.transform.GetChild(0).FindChild("BuyNo").GetComponent<UIButton>();
        noButton.scriptWithMethodToInvoke = rmbEvent;
        noButton.methodToInvoke = "EZBuyNo";
        // Recorded here so that BuySucceed, which takes no argument, knows which item to grant.
        selectBuyId = id;
    }

    public void DestroyBuyTipFrame()
    {
        Destroy(curBuyTipFrame);
        curBuyTipFrame = null;
    }

    /// <summary>
    /// Does nothing while a success frame is already shown, so a second call has no effect until
    /// DestroyBuySucceedFrame runs. props and buyLevel must both have an entry for id.
    /// </summary>
    public void CreateBuySucceedFrame(int id)
    {
        if (curBuySucceedFrame == null)
        {
            curBuySucceedFrame = (GameObject)GameObject.Instantiate(buySucceedFrame);
            curBuySucceedFrame.transform.position = new Vector3(0f, 0f, 5f);
            curBuySucceedFrame.transform.parent = parent.transform;
            GameObject temp = curBuySucceedFrame.transform.FindChild("BuySucceedFrame").gameObject;
            UIButton frameButton = temp.GetComponent<UIButton>();
            frameButton.scriptWithMethodToInvoke = rmbEvent;
            frameButton.methodToInvoke = "EZBuySucceedFrame";

            GameObject prop = (GameObject)GameObject.Instantiate(props[id]);
            prop.transform.position = temp.transform.position + new Vector3(0f, 6f, -1f);
            prop.transform.parent = temp.transform;
            // Places buyLevel[id] stars 3 units apart, starting at levelPos for that count. Id 3
            // has 4 stars, at x -4.5, -1.5, 1.5 and 4.5 from the frame.
            for (int i = 0; i < buyLevel[id]; i++)
            {
                GameObject star1 = (GameObject)GameObject.Instantiate(star);
                star1.transform.position = temp.transform.position + new Vector3(levelPos[buyLevel[id]] + i * 3, -3.3f, -0.1f);
                star1.transform.parent = temp.transform;
            }

            temp.transform.FindChild("BuySucceedFont").GetComponent<SpriteText>().Text = buyTip[id];
            sureBuyId = -1;
        }
    }
    
    public void DestroyBuySucceedFrame()
    {
        if (curBuySucceedFrame != null)
        {
            Destroy(curBuySucceedFrame);
            curBuySucceedFrame = null;        
        }
    }


    /// <summary>
    /// Grants the item selected in CreateBuyTipFrame when Coins covers its price, and otherwise
    /// changes nothing. With a null profile it returns before saving. In every other case,
    /// including too few coins or an id outside 0..12, it refreshes the coin text and saves the
    /// profile.
    /// </summary>
    public void BuySucceed()
    {
        if (StaticInfo.Profile == null)
        {
            return;  
        }
        switch (selectBuyId)
        {
            case 0:
                // The check and the subtraction come first, so Coins never drops below zero here.
                // For example, 1600 coins on id 0 leaves 100 and adds 3 rockets.
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.RocketEjectorCount += 3;
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 1:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.RocketEjectorCount += 10;
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 2:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.Coins += 10000;
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 3:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.Coins += 99999;
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 4:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    AddGem(2);
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 5:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.Coins += 30000;
                    AddGem(10);
                    StaticInfo.Profile.RocketEjectorCount += 20;
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 6:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.HasBossCar = false;
                    StaticInfo.Profile.Coins += 30000;
                    // Uses the same position mapping as Start to grey the list position where id 6
                    // was placed.
                    if (isGift == true)
                    {
                        BuyFinish(7);
                    }
                    else if (isBoss == true)
                    {
                        BuyFinish(0);
                    }
                    else if (isGril == true)
                    {
                        BuyFinish(7);
                    }
                    else
                    {
                        BuyFinish(6);
                    }
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 7:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.HasLadyCar = false;
                    StaticInfo.Profile.Coins += 50000;
                    // Uses the same position mapping as Start to grey the list position where id 7
                    // was placed.
                    if (isGift == true)
                    {
                        BuyFinish(8);
                    }
                    else if (isBoss == true)
                    {
                        BuyFinish(7);
                    }
                    else if (isGril == true)
                    {
                        BuyFinish(0);
                    }
                    else
                    {
                        BuyFinish(7);
                    }
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 8:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.Coins += 99999;
                    AddGem(20);
                    StaticInfo.Profile.RocketEjectorCount += 99;
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 9:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.isOpenMagnet = true;
                    BuyFinish(selectBuyId);
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 10:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.isOpenThroughwall = true;
                    BuyFinish(selectBuyId);
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 11:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    StaticInfo.Profile.isOpenImmuneSubSpeep = true;
                    BuyFinish(selectBuyId);
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
            case 12:
                if (StaticInfo.Profile.Coins >= buyPrices[selectBuyId])
                {
                    StaticInfo.Profile.Coins -= buyPrices[selectBuyId];
                    // Sets all four upgrade levels of the current car to 5 and writes fixed stats
                    // for that car. The matching flag lets the getters below report the maxed
                    // state to other code.
                    for (int i = 0; i < 4; i++)
                    {
                        StaticInfo.Profile.Strengthenlevels[SelectPlayerInit.curSelectStrengthenCar, i] = 5;
                    }
                    switch (SelectPlayerInit.curSelectStrengthenCar)
                    {
                        case 0:
                            isBuyLevelMaxLady = true;
                            StaticInfo.Profile.SprayDistance_Lady = 6;
                            StaticInfo.Profile.Nitrogen_Lady = 15;
                            StaticInfo.Profile.Speed_Lady = 60;
                            StaticInfo.Profile.MaxHP_Lady = 10;
                            break;
                        case 1:
                            isBuyLevelMaxYellow = true;
                            StaticInfo.Profile.SprayDistance_Yellow = 6;
                            StaticInfo.Profile.Nitrogen_Yellow = 10;
                            StaticInfo.Profile.Speed_Yellow = 50;
                            StaticInfo.Profile.MaxHP_Yellow = 7;
                            break;
                        case 2:
                            isBuyLevelMaxBoss = true;
                            StaticInfo.Profile.SprayDistance_Boss = 6;
                            StaticInfo.Profile.Nitrogen_Boss = 10;
                            StaticInfo.Profile.Speed_Boss = 55;
                            StaticInfo.Profile.MaxHP_Boss = 8;
                            break;
                    }
                    BuyFinish(selectBuyId);
                    CreateBuySucceedFrame(selectBuyId);
                }
                break;
        }
        // The coin label is refreshed and the profile saved whether or not the purchase went
        // through.
        ResetMoneyText();
        FileOperation.SaveProfile();
    }

    /// <summary>
    /// Adds num to each of the six stone counters, so AddGem(2) adds 12 stones in all.
    /// </summary>
    void AddGem(int num)
    {
        StaticInfo.Profile.YellowStone += num;
        StaticInfo.Profile.BlueStone += num;
        StaticInfo.Profile.BlackStone += num;
        StaticInfo.Profile.GreenStone += num;
        StaticInfo.Profile.PurpleStone += num;
        StaticInfo.Profile.RedStone += num;
    }

    /// <summary>
    /// These getters report whether id 12 was applied or already in place for a car, as set in
    /// Start or BuySucceed.
    /// </summary>
    public bool GetIsBuyLevelMaxLady()
    {
        return isBuyLevelMaxLady;
    }

    public bool GetIsBuyLevelMaxBoss()
    {
        return isBuyLevelMaxBoss;
    }

    public bool GetIsBuyLevelMaxYellow()
    {
        return isBuyLevelMaxYellow;
    }

    /// <summary>
    /// Returns the current guide finger, or null if Start created none and CreateGuideFinger was
    /// never called.
    /// </summary>
    public GameObject GetCurFinger()
    {
        return curFinger;
    }
}
