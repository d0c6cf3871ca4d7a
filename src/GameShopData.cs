/*
 * Applies in-game shop purchases. Update polls gEvent.isBuySucceed, grants the goods for
 * gEvent.clickNum, shows a single success tip, and clears the flag so each purchase pays out only
 * once.
 */
using UnityEngine;

public class GameShopData : MonoBehaviour 
{
	public GameObject gameShopButton;
	public GamingEvent gEvent;
	public GameObject buySueeccdTip;
	GameObject curBuySueeccdTip;

	void Start () 
	{
		// An owned magnet greys out the shop button.
		if(StaticInfo.Profile != null && StaticInfo.Profile.isOpenMagnet == true)
		{
			gameShopButton.renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1);
		}
	}
	
	void Update () 
	{
		if(gEvent.isBuySucceed)
		{
			if(StaticInfo.Profile != null)
			{
				// Case 1 gives 10 rockets. Case 2 gives 30000 coins, 10 of each stone and 20
				// rockets. Case 3 unlocks the magnet and is the only case that is saved to file
				// here.
				if(gEvent.clickNum == 1)
				{
					StaticInfo.Profile.RocketEjectorCount += 10;
				}
				else if(gEvent.clickNum == 2)
				{
					StaticInfo.Profile.Coins += 30000;
					AddGem(10);
					StaticInfo.Profile.RocketEjectorCount += 20;
				}
				else if(gEvent.clickNum == 3)
				{
					StaticInfo.Profile.isOpenMagnet = true;
					FileOperation.SaveProfile();
					gameShopButton.renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1);
				}
			}
			// The tip and the text refresh still run when there is no profile.
			BuySucceedTip();
			gEvent.ChangePropText();
			gEvent.isBuySucceed = false;
		}
	}
	
	void BuySucceedTip()
	{
		// Only one tip exists at a time. Its button calls EZGameShopSucceed by name, so renaming
		// that method breaks the close action.
		if(curBuySueeccdTip == null)
		{
			GameObject uiObj = GameObject.Find("UI");
			if(uiObj != null)
			{
				curBuySueeccdTip = (GameObject)Instantiate(buySueeccdTip);
				curBuySueeccdTip.transform.position = uiObj.transform.position + new Vector3(0, 0, -35);
				curBuySueeccdTip.transform.parent = uiObj.transform;
				UIButton ui = curBuySueeccdTip.transform.GetComponentInChildren<UIButton>();
				ui.scriptWithMethodToInvoke = this;
				ui.methodToInvoke = "EZGameShopSucceed";
			}
		}
	}
	
	void EZGameShopSucceed()
	{
		if(curBuySueeccdTip != null)
		{
			Destroy(curBuySueeccdTip);
			curBuySueeccdTip = null;
		}
	}
	
	void AddGem(int num)
	{
		// Adds the same amount to all six stone counters.
		StaticInfo.Profile.YellowStone += num;
		StaticInfo.Profile.BlueStone += num;
		StaticInfo.Profile.BlackStone += num;
		StaticInfo.Profile.GreenStone += num;
		StaticInfo.Profile.PurpleStone += num;
		StaticInfo.Profile.RedStone += num;
	}
}
