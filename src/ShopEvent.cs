/*
 * Handles the button and key events of the shop screen, working on the profile in StaticInfo and
 * on the display helpers of the linked ShopInit. Start makes sure a single AudioControlUI object
 * exists and starts the background music; most handlers then play the Eff1 click through it. Item
 * buttons take two taps: the first stores the item index in init.sureBuyId, and the second runs
 * the matching EZBtn purchase. A purchase checks coins, deducts them, changes the profile, saves
 * with FileOperation.SaveProfile and asks ShopInit to show a result tip. Screen changes swap the
 * prefab held by LeavePrefabs instead of loading a scene.
 */
using UnityEngine;
using System;

public class ShopEvent : MonoBehaviour {
	
	public ShopInit init;
	GameObject acObj;
	public AudioControlUI ac;		
	/// <summary>
	/// Raised by EZBtn1 while the buy guide finger is showing; EZClickBuying consumes it to show
	/// the follow-up guide tip once.
	/// </summary>
	bool isGuideJumpTip = false;
	GameObject curGuideJumpTip;
	public GameObject exitGame;
	GameObject curExitGame;
	
	// Use this for initialization
	void Start () {
		// Reuses an existing object named AudioControlUI, or loads one from Resources, gives it
		// that name so later Find calls reach it, and keeps it across scene loads.
		acObj = GameObject.Find("AudioControlUI");
		if(acObj == null){
			acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name = "AudioControlUI";
			acObj.transform.position = new Vector3(0,0,-10);
			DontDestroyOnLoad(acObj);
		}
		ac = acObj.GetComponent<AudioControlUI>();
		ac.Init("BMG2"); 
		ac.Play("BMG2");
	}
	
	// Update is called once per frame
	void Update () {
		// Only the Android back key is watched; it acts like the return button.
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Escape)){
				EZReturn();
			}
		}
      
    }
	
	/// <summary>
	/// Goes back to the car garage if that was the previous screen, otherwise to map selection.
	/// Each switch destroys the current prefab, instantiates the next one, renames it, records it
	/// as curPrefabs and runs UIFixer on it; the scene needs an object named LeavePrefabs.
	/// </summary>
	void EZReturn(){
		if(UISkip.lastScene == "CarGarage"){
			LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
				Destroy(lp.curPrefabs);
				GameObject obj = (GameObject)Instantiate(lp.carGaragePrefabs);
				obj.name = "CarGaragePrefabs";
				lp.curPrefabs = obj;
				lp.UIFixer(obj);	
		}else{
			LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
				Destroy(lp.curPrefabs);
				GameObject obj = (GameObject)Instantiate(lp.selectMapPrefabs);
				obj.name = "SelectMapPrefabs";
				lp.curPrefabs = obj;
				lp.UIFixer(obj);	
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);	
	}
	
	/// <summary>
	/// The three handlers below use the same prefab swap as EZReturn, each with its own prefab and
	/// name.
	/// </summary>
	void EZSkipSelectPlayer(){
		LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		     Destroy(lp.curPrefabs);
		     GameObject obj = (GameObject)Instantiate(lp.selectPlayerPrefabs);
		     obj.name = "SelectPlayerPrefabs";
		     lp.curPrefabs = obj;
		     lp.UIFixer(obj);
	    ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZSkipStrengthen(){
		LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		     Destroy(lp.curPrefabs);
		     GameObject obj = (GameObject)Instantiate(lp.strengthenPrefabs);
		     obj.name = "StrengthenPrefabs";
		     lp.curPrefabs = obj;
		     lp.UIFixer(obj);	
	    ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZJFDMoney(){
		LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject obj = (GameObject)Instantiate(lp.RMBPrefabs);
		obj.name = "RMBPrefabs";
		lp.curPrefabs = obj;
		lp.UIFixer(obj);	
	    ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);		
	}
	
	/// <summary>
	/// A first tap on an item stores its index and plays the click. A tap on the item already
	/// selected buys it instead, and the EZBtn method plays the click itself, hence the early
	/// return.
	/// </summary>
	void EZClick0(){
		if(init.sureBuyId == 0){
			EZBtn0();
			return;
		}else{
		     init.sureBuyId = 0;
		     
		}
		 ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZClick1(){
		if(init.sureBuyId == 1){
			EZBtn1();
			return;
		}else{
		    init.sureBuyId = 1; 
		    
		}
		 ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZClick2(){
		if(init.sureBuyId == 2){
			EZBtn2();
			return;
		}else{
		    init.sureBuyId = 2; 
		    
		}
		 ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZClick3(){
		if(init.sureBuyId == 3){
			EZBtn3();
			return;
		}else{
		    init.sureBuyId = 3; 
		    
		}
		 ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZClick4(){
		if(init.sureBuyId == 4){
			EZBtn4();
			return;
		}else{
		    init.sureBuyId = 4;    
		    
		}
		 ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZClick5(){
		if(init.sureBuyId == 5){
			EZBtn5();
			return;
		}else{
		     init.sureBuyId = 5;
		    
		}
		 ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}	
	
	void EZClick6(){
		if(init.sureBuyId == 6){
			return;
		}else{
		     init.sureBuyId = 6;
		    
		}
		 ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}	
	
	/// <summary>
	/// The guide finger and its profile flag are cleared before the ownership check, so the guide
	/// step ends even when nothing is bought.
	/// </summary>
	void EZBtn0(){
		if(StaticInfo.Profile != null){
			if(init.GetCurFinger() != null){
				Destroy(init.GetCurFinger());
				StaticInfo.Profile.isGuideBuyJump = false;
				FileOperation.SaveProfile();
			}
			// One-time purchase: if it is already owned, nothing is charged and no sound plays.
			if(StaticInfo.Profile.isOpenDoubleJump){
				return;
			}
		    // Coins must be strictly greater than the price: with 500 coins and a price of 500 the
		    // purchase is refused and NotMoneyTip shows.
		    if(StaticInfo.Profile.Coins > init.buyMoney[0]){
			    StaticInfo.Profile.Coins -= init.buyMoney[0];
		    	init.UpdateMoneyFont(); 
				StaticInfo.Profile.isOpenDoubleJump = true;
				FileOperation.SaveProfile();
				init.BuyFinish(0);
				init.CreateBuyingTip(0);
			}else{
				init.NotMoneyTip();
			}
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	/// <summary>
	/// Consumable: each purchase adds one to FlyEjectorCount at the buyMoney[1] price and can be
	/// repeated; BuyFinish is not called because nothing becomes owned.
	/// </summary>
	void EZBtn10(){
		if(StaticInfo.Profile != null){
			if(init.GetCurFinger() != null){
				Destroy(init.GetCurFinger());
				StaticInfo.Profile.isGuideBuyFly = false;
				FileOperation.SaveProfile();
			}
		    if(StaticInfo.Profile.Coins > init.buyMoney[1]){
			     StaticInfo.Profile.Coins -= init.buyMoney[1];
		    	init.UpdateMoneyFont(); 
				StaticInfo.Profile.FlyEjectorCount++;
				FileOperation.SaveProfile();
				init.CreateBuyingTip(1);
			}else{
				init.NotMoneyTip();
			}
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	/// <summary>
	/// Ten-pack at the buyMoney[2] price. The guide finger is destroyed after the attempt whether
	/// or not it succeeded, and no guide flag is changed.
	/// </summary>
	void EZBtn11(){
		if(StaticInfo.Profile != null){
		    if(StaticInfo.Profile.Coins > init.buyMoney[2]){
			     StaticInfo.Profile.Coins -= init.buyMoney[2];
		    	init.UpdateMoneyFont(); 
				StaticInfo.Profile.FlyEjectorCount += 10;
				FileOperation.SaveProfile();
				init.CreateBuyingTip(2);
			}else{
				init.NotMoneyTip();
			}
		}
		if(init.GetCurFinger() != null){
			Destroy(init.GetCurFinger());
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	
	/// <summary>
	/// isGuideJumpTip is raised whenever the finger was present, even if the upgrade is already
	/// owned or the coins fall short.
	/// </summary>
	void EZBtn1(){
		if(StaticInfo.Profile != null){
			if(init.GetCurFinger() != null){
				Destroy(init.GetCurFinger());
				isGuideJumpTip = true;
				StaticInfo.Profile.isGuideBuyFly = false;
				FileOperation.SaveProfile();
			}
			if(StaticInfo.Profile.isFlyTimeSubCD){
				return;
			}
		    if(StaticInfo.Profile.Coins > init.buyMoney[1]){
			     StaticInfo.Profile.Coins -= init.buyMoney[1];
		    	init.UpdateMoneyFont(); 
				StaticInfo.Profile.isFlyTimeSubCD = true;
				FileOperation.SaveProfile();
				init.BuyFinish(1);
				init.CreateBuyingTip(1);
			}else{
				init.NotMoneyTip();
			}
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZBtn2(){
		// Random.Range with int bounds excludes the upper bound, so i runs from 0 to 5 and each of
		// the six stones is equally likely; the roll happens even when the purchase fails.
		int i = UnityEngine.Random.Range(0,6);
		if(StaticInfo.Profile != null){
		    if(StaticInfo.Profile.Coins > init.buyMoney[2]){
			     StaticInfo.Profile.Coins -= init.buyMoney[2];
		    	init.UpdateMoneyFont(); 
				if(i == 0){
					StaticInfo.Profile.GreenStone++;
				}else if(i==1){
					StaticInfo.Profile.RedStone++;
				}else if(i==2){
					StaticInfo.Profile.BlueStone++;
				}else if(i==3){
					StaticInfo.Profile.BlackStone++;
				}else if(i==4){
					StaticInfo.Profile.PurpleStone++;
				}else if(i==5){
					StaticInfo.Profile.YellowStone++;
				}
				FileOperation.SaveProfile();
				init.CreateBuyingTip(2);
			}else{
				init.NotMoneyTip();
			}
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	/// <summary>
	/// Bundle: one of each of the six stones for buyMoney[3].
	/// </summary>
	void EZBtn3(){
		if(StaticInfo.Profile != null){
		    if(StaticInfo.Profile.Coins > init.buyMoney[3]){
			     StaticInfo.Profile.Coins -= init.buyMoney[3];
		    	init.UpdateMoneyFont(); 
				
					StaticInfo.Profile.GreenStone++;
					StaticInfo.Profile.RedStone++;
					StaticInfo.Profile.BlueStone++;
					StaticInfo.Profile.BlackStone++;
					StaticInfo.Profile.PurpleStone++;
					StaticInfo.Profile.YellowStone++;
		
				FileOperation.SaveProfile();
				init.CreateBuyingTip(3);
			}else{
				init.NotMoneyTip();
			}
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	void EZBtn4(){
		if(StaticInfo.Profile != null){
			// HasBossCar true means still locked (SelectPlayerInit copies it into isLock[2]), and
			// clearing it unlocks the car. An already unlocked car returns with no charge and no
			// sound.
			if(!StaticInfo.Profile.HasBossCar){
				return;
			}
		    if(StaticInfo.Profile.Coins > init.buyMoney[4]){
			     StaticInfo.Profile.Coins -= init.buyMoney[4];
		    	init.UpdateMoneyFont(); 
				StaticInfo.Profile.HasBossCar = false;
				FileOperation.SaveProfile();
				init.BuyFinish(4);
				init.CreateBuyingTip(4);
			}else{
				init.NotMoneyTip();
			}
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZBtn5(){
		if(StaticInfo.Profile != null){
			// Same rule as EZBtn4, for HasLadyCar, which feeds isLock[0] in SelectPlayerInit.
			if(!StaticInfo.Profile.HasLadyCar){
				return;
			}
		    if(StaticInfo.Profile.Coins > init.buyMoney[5]){
			     StaticInfo.Profile.Coins -= init.buyMoney[5];
		    	init.UpdateMoneyFont(); 
				StaticInfo.Profile.HasLadyCar = false;
				FileOperation.SaveProfile();
				init.BuyFinish(5);
				init.CreateBuyingTip(5);
			}else{
				init.NotMoneyTip();
			}
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	/// <summary>
	/// Closes the buying tip. If EZBtn1 raised the flag, it first shows the EndGuideTip prefab
	/// under ShopInit's parent and wires its EndGuideBtn to EZGuideBuyJump; the flag is then
	/// cleared so the tip shows only once.
	/// </summary>
	void EZClickBuying(){
		if(isGuideJumpTip){		
			curGuideJumpTip = (GameObject)Instantiate(Resources.Load("UI/EndCount/EndGuideTip"));
			curGuideJumpTip.transform.position = new Vector3(0,0,0); 
			curGuideJumpTip.transform.parent = init.parent.transform;
			UIButton btn = curGuideJumpTip.transform.GetChild(0).gameObject.transform.FindChild("EndGuideBtn").GetComponent<UIButton>();
			btn.scriptWithMethodToInvoke = this;
			btn.methodToInvoke = "EZGuideBuyJump";
			
			isGuideJumpTip = false;
		}
		
		init.DestroyBuyingTip();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZGuideBuyJump(){
		if(curGuideJumpTip != null){
			Destroy(curGuideJumpTip);
			curGuideJumpTip = null;
		}
	}
	
	/// <summary>
	/// Yes on the not-enough-money dialog closes it and switches to the RMB prefab screen, the same
	/// swap as EZJFDMoney but without the click sound.
	/// </summary>
	void EZBuyYes(){
		init.DestroyNotMoneyTip();
			LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject obj = (GameObject)Instantiate(lp.RMBPrefabs);
		obj.name = "RMBPrefabs";
		lp.curPrefabs = obj;
		lp.UIFixer(obj);
	}

	void EZBuyNo(){
		init.DestroyNotMoneyTip();
	}
	
	/// <summary>
	/// Only one exit dialog exists at a time; its Yes and No buttons are wired by method name to
	/// EZExitYes and EZExitNo.
	/// </summary>
	public void CreateExitGame(){
		if(curExitGame == null){
			curExitGame = (GameObject)Instantiate(exitGame);
			curExitGame.transform.position = new Vector3(0,0,-5);
			UIButton btn0 = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
			btn0.scriptWithMethodToInvoke = this;
			btn0.methodToInvoke = "EZExitYes";
			UIButton btn1 = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
			btn1.scriptWithMethodToInvoke = this;
			btn1.methodToInvoke = "EZExitNo";
		}		
	}

	/// <summary>
	/// Clearing the reference lets CreateExitGame build a new dialog next time.
	/// </summary>
	public void DestroyExitGame(){
		if(curExitGame != null){
			Destroy(curExitGame);
			curExitGame = null;
		}		
	}

	/// <summary>
	/// Loads the Cover scene and destroys the shared audio object, which would otherwise outlive
	/// scene loads. Destroy takes effect at the end of the frame, so ac can still be used for the
	/// click on the following line.
	/// </summary>
	public void EZExitYes(){
		UISkip.curScene = (int)UISkip.UIScene.Cover;
		Application.LoadLevel("Cover");
		Destroy(acObj);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	public void EZExitNo(){
		DestroyExitGame();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}	
	
	
}
