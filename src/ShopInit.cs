using UnityEngine;

// The shop screen: prices, coin label, owned items greyed, guide finger, and the bought and too-few-coins tips.
public class ShopInit : MonoBehaviour {
	
	public GameObject parent;
	public ShopEvent shopEvent;
	public SpriteText moneyText;
	public GameObject[] buyBtns;
	public GameObject finger;
	GameObject curFinger;
	GameObject curBuyingTip;
	GameObject curNotMoneyTip;
	
	public int sureBuyId = -1;
	/// <summary>
	/// Coins per item: 0 double jump, 1 shorter fly cooldown (also one fly item), 2 a random gem (also
	/// ten fly items), 3 one gem of each colour, 4 and 5 the locked cars at their player-select prices.
	/// </summary>
	public int[] buyMoney = new int[] { 5000, 2000, 10000, 50000, 50000, 97000 };
	
	void Start () {
		UpdateMoneyFont();
		if(StaticInfo.Profile != null){
			if(StaticInfo.Profile.isOpenDoubleJump)
				BuyFinish(0);
			if(StaticInfo.Profile.isFlyTimeSubCD)
				BuyFinish(1);
			if(!StaticInfo.Profile.HasBossCar)
				BuyFinish(4);
			if(!StaticInfo.Profile.HasLadyCar)
				BuyFinish(5);
		}
		// The end screen's guides send the player here to buy the double jump or the fly upgrade.
		if(StaticInfo.isGuideBuyJump)
			CreateGuideFinger(0);
		else if(StaticInfo.isGuideBuyFly)
			CreateGuideFinger(1);
		StaticInfo.isGuideBuyJump = false;
		StaticInfo.isGuideBuyFly = false;
	}
	
	void CreateGuideFinger(int id){
		curFinger = (GameObject)Instantiate(finger);
		curFinger.transform.position = buyBtns[id].transform.position + new Vector3(0, 0, -1);
		curFinger.transform.parent = parent.transform;
	}
	
	public GameObject GetCurFinger(){
		return curFinger;
	}
	
	public void UpdateMoneyFont(){
		if(StaticInfo.Profile != null){
			moneyText.Text = StaticInfo.Profile.Coins.ToString();
		}
	}
	
	public void BuyFinish(int id){
		buyBtns[id].renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1f);
	}
	
	public void CreateBuyingTip(int id){
		if(curBuyingTip == null){
			curBuyingTip = (GameObject)Instantiate(Resources.Load("UI/Shop/Shop_BuyingTip"));
			curBuyingTip.transform.position = new Vector3(0, 0, -5);
			curBuyingTip.transform.parent = parent.transform;
			curBuyingTip.GetComponentInChildren<SpriteText>().Text = "购买成功";
			UIButton btn = curBuyingTip.GetComponentInChildren<UIButton>();
			btn.scriptWithMethodToInvoke = shopEvent;
			btn.methodToInvoke = "EZClickBuying";
		}
		sureBuyId = -1;
	}
	
	public void DestroyBuyingTip(){
		if(curBuyingTip != null){
			Destroy(curBuyingTip);
			curBuyingTip = null;
		}
	}
	
	public void NotMoneyTip(){
		if(curNotMoneyTip == null){
			curNotMoneyTip = (GameObject)Instantiate(Resources.Load("UI/SelectPlayer/Select_BuyTip"));
			curNotMoneyTip.transform.position = new Vector3(0, 0, -5);
			curNotMoneyTip.transform.parent = parent.transform;
			Transform window = curNotMoneyTip.transform.GetChild(0);
			window.FindChild("Select_BuyLanguage").GetComponent<SpriteText>().Text = "金币不足     是否进入商城购买";
			UIButton yes = window.FindChild("Select_Yes").GetComponent<UIButton>();
			yes.scriptWithMethodToInvoke = shopEvent;
			yes.methodToInvoke = "EZBuyYes";
			UIButton no = window.FindChild("Select_No").GetComponent<UIButton>();
			no.scriptWithMethodToInvoke = shopEvent;
			no.methodToInvoke = "EZBuyNo";
		}
	}
	
	public void DestroyNotMoneyTip(){
		if(curNotMoneyTip != null){
			Destroy(curNotMoneyTip);
			curNotMoneyTip = null;
		}
	}
}
