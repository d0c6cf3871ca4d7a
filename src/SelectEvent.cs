/*
 * Drives the buttons and popups of the car and character selection screen. Most navigation
 * handlers swap the screen object that LeavePrefabs holds for another prefab and play a click
 * sound. Purchases and game starts are not carried out here. Instead the handlers set public flags
 * (isInGame, isBuyPlayer, isSureBuy), and each SelectPlayerFrame polls and clears them in its
 * Update. isEffective is cleared once a selection has been accepted, so the back, shop and
 * strengthen handlers stop working during the closing animation. Start must run before any
 * handler, because every handler plays its sound through ac.
 */
using UnityEngine;

public class SelectEvent : MonoBehaviour
{
		
	public GameObject selectBuyTip;
	private GameObject curSelectBuyTip;
	public SelectPlayerInit init;
	private GameObject acObj;
	public AudioControlUI ac;
	private bool isEnoughMoney = true;
	public bool isInGame = false;
	public bool isBuyPlayer = false;
	public bool isBuyLock = false;
	public bool isEffective = true;
	public bool isSureBuy = false;
	private int inRMBBuyPlayerId = 0;
	public GameObject exitGame;
	private GameObject curExitGame;
	
	void Start ()
	{	
		// Reuses an AudioControlUI that survived an earlier scene load. A new one is created and
		// marked DontDestroyOnLoad only when none exists, so the music keeps a single persistent
		// owner.
		acObj = GameObject.Find("AudioControlUI");
		if (acObj == null)
		{
			acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name = "AudioControlUI";
			acObj.transform.position = new Vector3(0,0,-10);
			DontDestroyOnLoad(acObj);
		}
		ac = acObj.GetComponent<AudioControlUI>();
		ac.Init("BMG2");
		ac.Play("BMG2");
	}
		
	void Update() 
	{		
		// The back key is only watched on Android.
		if (Application.platform == RuntimePlatform.Android) 
		{
			if (Input.GetKeyDown(KeyCode.Escape)) 
			{
				EZReturn();
			}
		}
	}
	
	void EZReturn()
	{
		if (isEffective == false)
			return;
		if (StaticInfo.CurrentRank != null)
			StaticInfo.CurrentRank = null;
		// Goes back to the garage screen if that is where the player came from, and to the
		// map-select screen in every other case.
		if (UISkip.lastScene == "CarGarage")
		{
			// Screen swap: destroy the old screen, then store the new instance in curPrefabs so
			// that the next swap destroys the right object.
			LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
			Destroy(curPf.curPrefabs);
			GameObject go = (GameObject)Instantiate(curPf.carGaragePrefabs);
			go.name = "CarGaragePrefabs";
			curPf.curPrefabs = go;
			curPf.UIFixer(go);
		}
		else
		{
			LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
			Destroy(curPf.curPrefabs);
			GameObject go = (GameObject)Instantiate(curPf.selectMapPrefabs);
			go.name = "SelectMapPrefabs";
			curPf.curPrefabs = go;
			curPf.UIFixer(go);
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZUse()
	{
		// In the garage this flag is raised only when the selected car is locked, and it leads to
		// a buy tip. Elsewhere isInGame tells the selected frame to start the game or to ask for a
		// purchase.
		if (isInGame)
			return;
		if (UISkip.lastScene == "CarGarage")
		{
			if (isBuyLock)
				isBuyPlayer = true;
		}
		else
		{
			isInGame = true;		
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZSkipShop()
	{
		// These screens are blocked only when a profile exists and isBuyGame is false. With no
		// profile they are allowed.
		if (StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
			return;
		if (isEffective == false)
			return;
		LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(curPf.curPrefabs);
		GameObject go = (GameObject)Instantiate(curPf.shopPrefabs);
		go.name = "ShopPrefabs";
		curPf.curPrefabs = go;
		curPf.UIFixer(go);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZSkipStrengthen()
	{
		if (StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
			return;
		if (isEffective == false)
			return;
		// A locked car with an index above 2 gets the closed tip (isOpen false) instead of the
		// strengthen screen. The 100000 is passed as playerId, which is stored only when isOpen is
		// true, so it has no effect here.
		if (SelectPlayerInit.curSelectStrengthenCar > 2
			&& SelectPlayerInit.isLock[SelectPlayerInit.curSelectStrengthenCar] == true)
		{
			CreateBuyTip(0, 0, false, 100000);
			return;
		}
		LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(curPf.curPrefabs);
		GameObject go = (GameObject)Instantiate(curPf.strengthenPrefabs);
		go.name = "StrengthenPrefabs";
		curPf.curPrefabs = go;
		curPf.UIFixer(go);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZJFDMoney()
	{
		if (StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
			return;
		if (isEffective == false)
			return;
		LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(curPf.curPrefabs);
		GameObject go = (GameObject)Instantiate(curPf.RMBPrefabs);
		go.name = "RMBPrefabs";
		curPf.curPrefabs = go;
		curPf.UIFixer(go);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	/// <summary>
	/// Only one tip can exist at a time, so a call made while a tip is open does nothing. The
	/// buttons are wired by method name. When isOpen is false, both buttons call EZBuyNo. The money
	/// test is strict: 1000 coins against a price of 1000 takes the not-enough branch.
	/// </summary>
	public void CreateBuyTip(int playerMoney, int carMoney, bool isOpen, int playerId)
	{
		if (curSelectBuyTip == null)
		{		
			curSelectBuyTip = (GameObject)Instantiate(selectBuyTip);
			curSelectBuyTip.transform.parent = init.selectPlayerParent.transform;
			GameObject tipWindow = curSelectBuyTip.transform.FindChild("Select_BuyTip").gameObject;
			SpriteText st = tipWindow.transform.FindChild("Select_BuyLanguage").gameObject.GetComponent<SpriteText>();
			UIButton yesButton = tipWindow.transform.FindChild("Select_Yes").gameObject.GetComponent<UIButton>();
			yesButton.scriptWithMethodToInvoke = this;
			if (isOpen)
			{
				if (playerMoney > carMoney)
				{
					st.Text = "是否购买？";
					isEnoughMoney = true;
				}
				else
				{
					st.Text = "金币不足    是否进入商城购买";
					isEnoughMoney = false;
				}
				// Remembered so that EZBuyYes can choose the RMB page order.
				inRMBBuyPlayerId = playerId;
				yesButton.methodToInvoke = "EZBuyYes";
			}
			else
			{
				st.Text = "敬请期待";
				yesButton.methodToInvoke = "EZBuyNo";
			}
			UIButton noButton = tipWindow.transform.FindChild("Select_No").gameObject.GetComponent<UIButton>();
			noButton.scriptWithMethodToInvoke = this;
			noButton.methodToInvoke = "EZBuyNo";
			ac.GetSource("Eff2").PlayOneShot(ac.clips[ac.GetAudioClip("Eff2")]);
		}
	}
	
	private void DestroyBuyTip()
	{
		Destroy(curSelectBuyTip);
		curSelectBuyTip = null;
	}
	
	/// <summary>
	/// With enough money this only raises isSureBuy, and SelectPlayerFrame.SureBuy deducts the
	/// coins. Otherwise id 0 sets typeOrder 2 and id 2 sets typeOrder 3. Any other id leaves
	/// typeOrder unchanged before the RMB screen opens.
	/// </summary>
	private void EZBuyYes()
	{
		if (isEnoughMoney)
		{
			isSureBuy = true;
		}
		else
		{	
			if (inRMBBuyPlayerId == 0)
			{
				RMBInit.typeOrder = 2;
			}
			else if (inRMBBuyPlayerId == 2)
			{
				RMBInit.typeOrder = 3;
			}
			LeavePrefabs curPf = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
			Destroy(curPf.curPrefabs);
			GameObject go = (GameObject)Instantiate(curPf.RMBPrefabs);
			go.name = "RMBPrefabs";
			curPf.curPrefabs = go;
			curPf.UIFixer(go);
		}
		DestroyBuyTip();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	private void EZBuyNo()
	{
		isSureBuy = false;
		DestroyBuyTip();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	public void CreateExitGame()
	{
		if (curExitGame == null)
		{
			curExitGame = (GameObject)Instantiate(exitGame);
			curExitGame.transform.position = new Vector3(0, 0, -20);
			UIButton btnyes = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
			btnyes.scriptWithMethodToInvoke = this;
			btnyes.methodToInvoke = "EZExitYes";
			UIButton btnno = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
			btnno.scriptWithMethodToInvoke = this;
			btnno.methodToInvoke = "EZExitNo";
		}
	}
	
	public void DestroyExitGame()
	{
		if (curExitGame != null)
		{
			Destroy(curExitGame);
			curExitGame = null;
		}
	}
	
	public void EZExitYes()
	{
		// acObj was marked DontDestroyOnLoad, so it is destroyed here by hand. Otherwise it would
		// persist on the Cover scene.
		UISkip.curScene = (int)UISkip.UIScene.Cover;
		Application.LoadLevel("Cover");
		Destroy(acObj);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	public void EZExitNo()
	{
		DestroyExitGame();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
}
