/*
 * Runs the button events for a purchase screen and shares its selection state with the RMBInit
 * object in `init`. Start finds or creates a persistent audio controller and starts the "BMG2"
 * track. Each numbered click uses `init.sureBuyId` as a two-tap confirm: the first tap selects an
 * item and the second opens a purchase prompt through `init`. The buy methods skip the prompt
 * under item-specific profile conditions, Yes and No close it, and the return and skip methods
 * swap the screen prefab held by LeavePrefabs.
 */
using UnityEngine;

public class RMBEvent : MonoBehaviour {
	public RMBInit init;
	private GameObject acObj;
	/// <summary>
	/// Set in Start, so every click handler needs Start to have run first.
	/// </summary>
	public AudioControlUI ac;
	void Start () {
		// Looks the controller up by name so an instance kept from an earlier scene is reused. A
		// new one is renamed because Instantiate appends "(Clone)" and the next Find would miss
		// it. DontDestroyOnLoad keeps it across scene loads.
		acObj = GameObject.Find ("AudioControlUI");
		if (acObj == null) {
			acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name = "AudioControlUI";
			acObj.transform.position = new Vector3(0, 0, -10);
			DontDestroyOnLoad(acObj);
		}
		ac = acObj.GetComponent<AudioControlUI> ();
		// Init is called with the same key before Play.
		ac.Init ("BMG2");
		ac.Play ("BMG2");
	}
	void Update () {
		// Only on Android, the Escape key (the device back button) triggers the same path as the
		// on-screen return button.
		if (Application.platform == RuntimePlatform.Android)
		if (Input.GetKeyDown(KeyCode.Escape))
			EZReturn ();
	}
	void EZClick0()
	{
		// Two-tap confirm: with sureBuyId at 3, tapping item 0 stores 0 and plays the click sound,
		// and a second tap on item 0 calls EZBuy0. Nothing here resets sureBuyId after a buy, so a
		// third tap on item 0 opens the prompt again.
		if (init.sureBuyId == 0) {
			EZBuy0();
		} else {
			init.sureBuyId = 0;
			// GetAudioClip yields an index into `ac.clips`, and the clip is played on the "Eff1"
			// source.
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick1()
	{
		if (init.sureBuyId == 1) {
			EZBuy1();
		} else {
			init.sureBuyId = 1;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick2()
	{
		if (init.sureBuyId == 2) {
			EZBuy2();
		} else {
			init.sureBuyId = 2;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick3()
	{
		if (init.sureBuyId == 3) {
			EZBuy3();
		} else {
			init.sureBuyId = 3;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick4()
	{
		if (init.sureBuyId == 4) {
			EZBuy4();
		} else {
			init.sureBuyId = 4;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick5()
	{
		if (init.sureBuyId == 5) {
			EZBuy5();
		} else {
			init.sureBuyId = 5;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick6()
	{
		if (init.sureBuyId == 6) {
			EZBuy6();
		} else {
			init.sureBuyId = 6;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick7()
	{
		if (init.sureBuyId == 7) {
			EZBuy7();
		} else {
			init.sureBuyId = 7;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick8()
	{
		if (init.sureBuyId == 8) {
			EZBuy8();
		} else {
			init.sureBuyId = 8;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick9()
	{
		if (init.sureBuyId == 9) {
			EZBuy9();
		} else {
			init.sureBuyId = 9;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick10()
	{
		if (init.sureBuyId == 10) {
			EZBuy10();
		} else {
			init.sureBuyId = 10;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick11()
	{
		if (init.sureBuyId == 11) {
			EZBuy11();
		} else {
			init.sureBuyId = 11;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	void EZClick12()
	{
		if (init.sureBuyId == 12) {
			EZBuy12();
		} else {
			init.sureBuyId = 12;
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}

	void EZBuy0()
	{
		// Removes the current finger object before opening the prompt, except when
		// SelectLevelInit.levelId is 2.
		if (SelectLevelInit.levelId != 2 && init.GetCurFinger() != null)
			Destroy (init.GetCurFinger ());
		init.CreateBuyTipFrame (0);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy1()
	{
		init.CreateBuyTipFrame (1);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy2()
	{
		init.CreateBuyTipFrame (2);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy3()
	{
		if (init.GetCurFinger () != null)
			Destroy (init.GetCurFinger ());
		init.CreateBuyTipFrame (3);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy4()
	{
		init.CreateBuyTipFrame (4);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy5()
	{
		init.CreateBuyTipFrame (5);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy6()
	{
		// The prompt for item 6 opens only when the profile already has the boss car; item 7 below
		// does the same with the lady car.
		if (!StaticInfo.Profile.HasBossCar)
			return;
		init.CreateBuyTipFrame (6);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy7()
	{
		if (!StaticInfo.Profile.HasLadyCar)
			return;
		init.CreateBuyTipFrame (7);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy8()
	{
		init.CreateBuyTipFrame (8);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy9()
	{
		// Items 9 to 11 work the other way: the prompt is skipped once the matching ability is
		// already open.
		if (StaticInfo.Profile.isOpenMagnet)
			return;
		init.CreateBuyTipFrame (9);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy10()
	{
		if (StaticInfo.Profile.isOpenThroughwall)
			return;
		init.CreateBuyTipFrame (10);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy11()
	{
		if (StaticInfo.Profile.isOpenImmuneSubSpeep)
			return;
		init.CreateBuyTipFrame (11);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuy12()
	{
		// Which check applies depends on the car picked for strengthening. Car 0 stops on max
		// level or lady-car ownership, car 1 on max level, and car 2 on max level or boss-car
		// ownership. Car 3 and any other value go straight to the prompt.
		if (SelectPlayerInit.curSelectStrengthenCar == 0) {
			if (init.GetIsBuyLevelMaxLady() || StaticInfo.Profile.HasLadyCar)
				return;
		} else if (SelectPlayerInit.curSelectStrengthenCar == 1) {
			if (init.GetIsBuyLevelMaxYellow())
				return;
		} else if (SelectPlayerInit.curSelectStrengthenCar == 2) {
			if (init.GetIsBuyLevelMaxBoss() || StaticInfo.Profile.HasBossCar)
				return;
		} else if (SelectPlayerInit.curSelectStrengthenCar == 3) {
			
		}
		init.CreateBuyTipFrame (12);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZReturn()
	{
		// 这里判断是否是车库返回
		if (UISkip.lastScene == "CarGarage") {
			// Expects a "LeavePrefabs" object in the scene. Destroying curPrefabs, instantiating
			// the target screen and storing it back makes it the only screen, which the next swap
			// then destroys.
			LeavePrefabs lp = GameObject.Find ("LeavePrefabs").GetComponent<LeavePrefabs>();
			Destroy(lp.curPrefabs);
			GameObject obj = (GameObject)GameObject.Instantiate(lp.carGaragePrefabs);
			obj.name = "CarGaragePrefabs";
			lp.curPrefabs = obj;
			// UIFixer is applied to each new screen, and the same swap pattern is repeated in the
			// skip methods below.
			lp.UIFixer(obj);
		} else {
			LeavePrefabs lp = GameObject.Find ("LeavePrefabs").GetComponent<LeavePrefabs>();
			Destroy(lp.curPrefabs);
			GameObject obj = (GameObject)GameObject.Instantiate(lp.selectMapPrefabs);
			obj.name = "SelectMapPrefabs";
			lp.curPrefabs = obj;
			lp.UIFixer(obj);
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZSkipSelectPlayer()
	{
		LeavePrefabs lp = GameObject.Find ("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject obj = (GameObject)GameObject.Instantiate(lp.selectPlayerPrefabs);
		obj.name = "SelectPlayerPrefabs";
		lp.curPrefabs = obj;
		lp.UIFixer(obj);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZSkipStrengthen()
	{
		LeavePrefabs lp = GameObject.Find ("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject obj = (GameObject)GameObject.Instantiate(lp.strengthenPrefabs);
		obj.name = "StrengthenPrefabs";
		lp.curPrefabs = obj;
		lp.UIFixer(obj);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZSkipShop()
	{
		LeavePrefabs lp = GameObject.Find ("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject obj = (GameObject)GameObject.Instantiate(lp.shopPrefabs);
		obj.name = "ShopPrefabs";
		lp.curPrefabs = obj;
		lp.UIFixer(obj);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	void EZBuyYes()
	{
		// Runs the purchase before closing the prompt and plays `init.audioClip` instead of the
		// usual click sound.
		init.BuySucceed ();
		init.DestroyBuyTipFrame ();
		ac.GetSource("Eff1").PlayOneShot(init.audioClip);
	}
	void EZBuyNo()
	{
		init.DestroyBuyTipFrame ();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	void EZBuySucceedFrame()
	{
		// Closes the success frame without playing a sound.
		init.DestroyBuySucceedFrame ();
	}
}
