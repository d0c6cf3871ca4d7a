// Test helper: the Cover scene's shop-side screens as the editor holds them — garage, player select, shop, RMB shop,
// reward slot machine, ranking, and the cover's timed pop-ups — added to CoverScreens' scene, with the Resources
// prefabs they load (fields and children their scripts read).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The physics engine's part on the player select: the centre trigger reports each carousel frame resting on it,
// from the step after the frame's collider came in.
public class CentreTrigger : MonoBehaviour
{
	public Transform carousel;
	/// <summary>
	/// Frames seen on the previous physics step; a frame is reported only once it has been in the
	/// carousel for a full step.
	/// </summary>
	List<Transform> last = new List<Transform> ();
	void FixedUpdate ()
	{
		List<Transform> now = new List<Transform> ();
		foreach (Transform f in carousel) {
			// Only frames within 1 unit of the trigger's x are reported, a window far narrower
			// than the stated 12-unit frame spacing.
			if (last.Contains (f) && Mathf.Abs (f.position.x - transform.position.x) < 1) f.SendMessage ("OnTriggerStay", collider);
			now.Add (f);
		}
		// Replaced each step, so a frame newly added to the carousel waits one step before its
		// first report.
		last = now;
	}
}

public static class ShopScreens
{
	static GameObject Child (GameObject p, string n) { return Boot.Child (p, n); }
	static T Add<T> (GameObject p, string n) where T : Component { return Child (p, n).AddComponent<T> (); }
	/// <summary>
	/// Takes the name first and an optional Resources path, the reverse of Host.Prefab's order.
	/// </summary>
	static GameObject Prefab (string name, string path = null) { return Host.Prefab (path, name); }
	/// <summary>
	/// Returns the object rather than the component, so additions chain, as in
	/// With&lt;Animation&gt; (With&lt;UIButton&gt; (...)).
	/// </summary>
	static GameObject With<T> (GameObject go) where T : Component { go.AddComponent<T> (); return go; }
	/// <summary>
	/// Returns the parent, not the new children, so Btns can wrap the result and put buttons beside
	/// the texts.
	/// </summary>
	static GameObject Texts (GameObject go, params string[] names) { foreach (string n in names) Add<SpriteText> (go, n); return go; }
	static GameObject Btns (GameObject go, params string[] names) { foreach (string n in names) Add<UIButton> (go, n); return go; }
	static GameObject[] Many (int n, System.Func<int, GameObject> make) { return Enumerable.Range (0, n).Select (make).ToArray (); }

	public static LeavePrefabs Build ()
	{
		// Starts from CoverScreens' tree and fills in the shop-side prefab fields of the same
		// LeavePrefabs.
		LeavePrefabs lp = CoverScreens.Build ();
		// The buy prompt is registered under its Resources path and also handed straight to the
		// player select and reward screens.
		GameObject buyTip = Prefab ("Select_BuyTip", "UI/SelectPlayer/Select_BuyTip");
		Btns (Texts (Child (buyTip, "Select_BuyTip"), "Select_BuyLanguage", "Select_BuyLanguageGuide"), "Select_Yes", "Select_No");
		Btns (Texts (Prefab ("Shop_BuyingTip", "UI/Shop/Shop_BuyingTip"), "Text"), "Ok");
		// Heads 1 to 30 load by number, and the 31st uses Head100.
		for (int i = 1; i <= 31; i++) With<UIButton> (Prefab ("Head", "UI/Ranking/Heads/Head" + (i > 30 ? 100 : i)));
		Tips (lp.coverPrefabs);
		lp.carGaragePrefabs = Garage ();
		lp.selectPlayerPrefabs = SelectPlayer (buyTip);
		lp.shopPrefabs = Shop ();
		lp.RMBPrefabs = RMB ();
		lp.rewardPrefabs = Reward (buyTip);
		lp.rankingPrefabs = Ranking ();
		lp.strengthenPrefabs = Prefab ("StrengthenPrefabs");
		return lp;
	}

	// The marketing and challenge pop-ups on the cover screen.
	static void Tips (GameObject cover)
	{
		// Both pop-up scripts share the Tips object as their parent, and EveryTimeTip reaches the
		// marketing script through its field.
		GameObject tips = Child (cover, "Tips");
		EveryTimeTip et = tips.AddComponent<EveryTimeTip> ();
		EveryMarketing em = et.marketing = tips.AddComponent<EveryMarketing> ();
		et.parent = em.parent = tips;
		GameObject clock = Btns (Child (et.challengeTip = Prefab ("ChallengeTip"), "Clock"), "ChallengeYes", "ChallengeNo");
		clock.AddComponent<ChallengeTip> ().vsText = Add<SpriteText> (clock, "VS");
		// The tip carries a UIButton; its MarketingFrame child holds the font, the two buttons and
		// the star and photo children added next.
		GameObject mf = Btns (Texts (Child (em.marketingTip = With<UIButton> (Prefab ("MarketingTip")), "MarketingFrame"), "MarketingFont"), "MarketingNo", "MarketingExit");
		foreach (string n in new[] { "MarketingStar", "MarketingPhoto1", "MarketingPhoto2", "MarketingPhoto3" }) Child (mf, n);
		em.star = Prefab ("Star");
	}

	static GameObject Garage ()
	{
		GameObject root = Prefab ("CarGaragePrefabs");
		CarGarageEvent ev = root.AddComponent<CarGarageEvent> ();
		ev.sacleBtn = new[] { With<Animation> (Child (root, "Scale")) };
		ev.fonts = new[] { With<Renderer> (Child (root, "Font")) };
		Child (ev.guideTip = Prefab ("GuideArrow"), "Arrow");
		ev.exitGame = CoverScreens.Exit ("GarageExit");
		return root;
	}

	// Frames 12 apart on the carousel; the centre trigger and the ray camera sit at x = -12.
	static GameObject SelectPlayer (GameObject buyTip)
	{
		GameObject root = Prefab ("SelectPlayerPrefabs");
		SelectEvent se = root.AddComponent<SelectEvent> ();
		// SelectEvent and SelectPlayerInit point at each other, and both see the shared buy prompt
		// through se.
		SelectPlayerInit init = se.init = Add<SelectPlayerInit> (root, "SelectPlayerInit");
		init.gameObject.AddComponent<Animation> ();
		init.se = se;
		se.selectBuyTip = buyTip;
		init.selectPlayerParent = root;
		// The Carousel child is both init.parent and the GlideEvent's object; CentreTrigger scans
		// its children.
		GlideEvent ge = init.ge = (init.parent = Child (root, "Carousel")).AddComponent<GlideEvent> ();
		ge.selectEvent = se;
		ge.isFixed = true;
		GameObject cam = Child (root, "Camera");
		// The camera and the trigger share x = -12, so a frame centred under the trigger is
		// centred in the ray camera too.
		cam.transform.position = new Vector3 (-12, -14, -50);
		ge.rayCamera = cam.AddComponent<Camera> ();
		ge.rayCamera.orthographic = true;
		ge.rayCamera.orthographicSize = 20;
		CentreTrigger ct = Add<CentreTrigger> (root, "Select_Trigger");
		ct.transform.position = new Vector3 (-12, -14, 10);
		ct.gameObject.AddComponent<BoxCollider> ().isTrigger = true;
		ct.carousel = init.parent.transform;
		SelectItemAni sia = init.sia = Add<SelectItemAni> (root, "Select_AbilityDiTu");
		init.abilityDiTu = sia.gameObject;
		// Six bars in pairs; the player select test reads the first of each pair (bars 0, 2 and
		// 4).
		GameObject[] bars = Many (6, i => With<UIProgressBar> (Child (sia.gameObject, "Bar" + i)));
		sia.maxSpeed1Obj = bars [0]; sia.maxSpeed2Obj = bars [1];
		sia.acceleration1Obj = bars [2]; sia.acceleration2Obj = bars [3];
		sia.carArmor1Obj = bars [4]; sia.carArmor2Obj = bars [5];
		Child (root, "Select_DepositModel");
		init.st = Add<SpriteText> (root, "Price");
		init.moneyTextFont = Add<SpriteText> (root, "Money");
		// Seven heads, names, cars and characters, one per car slot.
		init.playerHeads = Many (7, i => Prefab ("Head"));
		init.playerNames = Many (7, i => With<Renderer> (Prefab ("Name")));
		init.cars = Many (7, i => Prefab ("Car"));
		init.characters = Many (7, i => {
			// Characters 0 and 2 use the Bip001 rig names and the rest Bip01, each with a nested
			// Footsteps child.
			string bip = i == 0 || i == 2 ? "Bip001" : "Bip01";
			GameObject c = Prefab ("Character");
			Child (Child (c, bip), bip + " Footsteps");
			Child (c, "Shadow");
			return c;
		});
		init.characterShadow = Prefab ("CharacterShadow");
		init.carSubShadow = Texts (Prefab ("SubCarShadow"), "Font", "Font2");
		init.playerFrame0 = Frame ("PlayerFrame0");
		init.playerFrame1 = Frame ("PlayerFrame1");
		return root;
	}
	static GameObject Frame (string name)
	{
		GameObject f = With<Animation> (With<UIButton> (With<SelectPlayerFrame> (Prefab (name))));
		// The 10 by 10 collider gives the ray from TapAt something to hit.
		f.AddComponent<BoxCollider> ().size = new Vector3 (10, 10, 1);
		return f;
	}

	static GameObject Shop ()
	{
		GameObject root = Prefab ("ShopPrefabs");
		ShopInit init = root.AddComponent<ShopInit> ();
		ShopEvent ev = init.shopEvent = root.AddComponent<ShopEvent> ();
		init.parent = root;
		ev.init = init;
		init.moneyText = Add<SpriteText> (root, "Money");
		// Buy0 to Buy6 carry renderers whose material colour marks owned items.
		init.buyBtns = Many (7, i => With<Renderer> (Child (root, "Buy" + i)));
		init.finger = Prefab ("Finger");
		return root;
	}

	// Pack i: the list item selects it (EZClick i), its buy button opens the prompt (EZBuy i).
	static GameObject RMB ()
	{
		GameObject root = Prefab ("RMBPrefabs");
		RMBInit init = root.AddComponent<RMBInit> ();
		RMBEvent ev = init.rmbEvent = root.AddComponent<RMBEvent> ();
		init.parent = root;
		ev.init = init;
		init.list = Add<UIScrollList> (root, "List");
		init.moneyText = Add<SpriteText> (root, "Money");
		init.audioClip = new AudioClip { name = "Buy" };
		With<BoxCollider> (init.finger = Prefab ("Finger"));
		init.star = Prefab ("Star");
		// Thirteen props, one per pack, matching the thirteen frames below.
		init.props = Many (13, i => Prefab ("Prop"));
		Btns (Texts (Child (init.buyTipFrame = Prefab ("BuyTipFrame"), "Window"), "BuyTipLanguage"), "BuyYes", "BuyNo");
		Texts (With<UIButton> (Child (init.buySucceedFrame = Prefab ("BuySucceed"), "BuySucceedFrame")), "BuySucceedFont");
		for (int i = 0; i < 13; i++) {
			// Each frame is registered under its Resources path for RMBInit to load.
			GameObject f = Texts (Prefab ("RMB_Frame" + i, "UI/RMB/RMB_Frame" + i), "Money");
			// Selecting list item i sends EZClick i, and its RMB_Buy child sends EZBuy i.
			f.AddComponent<UIListItem> ().methodToInvoke = "EZClick" + i;
			With<Renderer> (Child (f, "RMB_Buy")).AddComponent<UIButton> ().methodToInvoke = "EZBuy" + i;
		}
		return root;
	}

	// Three reels (x = -10, 0, 10) under their detection colliders (y = 20); the six gem counters below (y = -20).
	static GameObject Reward (GameObject buyTip)
	{
		GameObject root = Prefab ("RewardPrefabs");
		RewardInit init = root.AddComponent<RewardInit> ();
		RewardEvent ev = init.rewardEvent = root.AddComponent<RewardEvent> ();
		init.parent = root;
		ev.init = init;
		// Four empty clips fill the reward screen's sound slots.
		init.audioClips = Enumerable.Range (0, 4).Select (i => new AudioClip ()).ToArray ();
		init.rewardTipText = Add<SpriteText> (root, "Tip");
		init.moneyText = Add<SpriteText> (root, "Money");
		init.rewardFont = Add<SpriteText> (root, "Price");
		init.gemNumsText = Enumerable.Range (0, 6).Select (i => Add<SpriteText> (root, "GemNum" + i)).ToArray ();
		init.star = Prefab ("Star");
		init.treasure = With<UIButton> (Prefab ("Treasure"));
		init.treasureOpen = With<UIButton> (Prefab ("TreasureOpen"));
		// The chest-open clip lasts half a second.
		init.treasureOpen.AddComponent<Animation> ().AddClip (new AnimationClip { length = 0.5f }, "TreasureOpen");
		init.treasureEffect1 = Prefab ("TreasureEffect");
		init.tipPanel = Panel ("TipPanel");
		init.guideTipPanel = Panel ("GuideTipPanel");
		init.buyTip = buyTip;
		init.guideTip = Texts (Prefab ("RewardGuide"), "Font1", "Font2");
		init.LHJCamera = Child (root, "LHJCamera");
		StoryLogic story = ev.storyLogic = Add<StoryLogic> (root, "Story");
		story.UIParent = root;
		story.story3 = Story ("Story3", 4);
		JFDEffectShow jfd = ev.JFDShow = Add<JFDEffectShow> (root, "JFD");
		jfd.parent = root;
		jfd.rewardEvent = ev;
		jfd.JFDBG1 = JFD ("JFD1");
		jfd.JFDBG2 = JFD ("JFD2");
		// Six gem prefabs in this colour order are shared by all three reels.
		GameObject[] gems = new[] { "Green", "Red", "Blue", "Gray", "Purple", "Yellow" }.Select (c => With<Renderer> (Prefab ("Reward_" + c))).ToArray ();
		ev.moveGems = Many (6, i => With<Animation> (With<Renderer> (Child (root, "Gem" + i))));
		// Gem counters sit at x = -10, -6, -2, 2, 6 and 10.
		for (int i = 0; i < 6; i++) ev.moveGems [i].transform.position = new Vector3 (i * 4 - 10, -20, 0);
		SlotMachineAni[] reels = new SlotMachineAni[3];
		for (int i = 0; i < 3; i++) {
			SlotMachineAni r = reels [i] = Add<SlotMachineAni> (root, "Reel" + i);
			r.transform.position = new Vector3 (i * 10 - 10, 0, 0);
			r.gems = gems;
			r.oneselfId = i + 1;
			// Each reel links the one before it; the first has none.
			r.sma = i > 0 ? reels [i - 1] : null;
			r.detectionGem = Add<ChangeNameCollide> (root, "Detection" + i);
			// Each detection collider sits 20 units above its reel at the same x.
			r.detectionGem.transform.position = new Vector3 (i * 10 - 10, 20, 0);
		}
		ev.slotMachineAni1 = reels [0];
		ev.slotMachineAni2 = reels [1];
		ev.slotMachineAni3 = reels [2];
		ev.changeNameCollide1 = reels [0].detectionGem.gameObject;
		ev.changeNameCollide2 = reels [1].detectionGem.gameObject;
		ev.changeNameCollide3 = reels [2].detectionGem.gameObject;
		return root;
	}
	static GameObject Panel (string name)
	{
		GameObject p = Prefab (name);
		// Four icon renderers followed by the TipFont text the reward test reads.
		for (int i = 0; i < 4; i++) With<Renderer> (Child (p, "Icon" + i));
		return Texts (p, "TipFont");
	}
	static GameObject JFD (string name)
	{
		GameObject j = With<UIButton> (Prefab (name));
		// Each JFD page is a button with four animated parts.
		for (int i = 0; i < 4; i++) With<Animation> (Child (j, "Part" + i));
		return j;
	}
	// A story prefab: n captions, then n pictures, then the tap button.
	public static GameObject Story (string name, int n)
	{
		GameObject s = Prefab (name);
		// Pictures are numbered from n, so n = 3 gives Font0 to Font2, Picture3 to Picture5, and
		// StoryBtn at index 6.
		for (int i = 0; i < 2 * n; i++) With<Animation> (Child (s, (i < n ? "Font" : "Picture") + i));
		return Btns (s, "StoryBtn");
	}

	static GameObject Ranking ()
	{
		GameObject root = Prefab ("RankingPrefabs");
		RankInit init = root.AddComponent<RankInit> ();
		RankEvent ev = init.rankEvent = root.AddComponent<RankEvent> ();
		init.parent = root;
		ev.init = init;
		string[] fonts = { "JourneyFont", "NameFont", "NumFont" };
		init.heads = Many (31, i => Prefab ("Head"));
		// The player's own row and both row prefabs carry the same three fonts the ranking test
		// reads.
		init.curPlayerRank = Texts (Child (root, "MyPlace"), fonts);
		init.list = Add<UIScrollList> (root, "List");
		init.myRank = Texts (Prefab ("MyRank"), fonts);
		init.otherRank = Texts (Prefab ("OtherRank"), fonts);
		// All three arrow fields share one Arrow prefab.
		init.not = init.up = init.down = Prefab ("Arrow");
		// RewardTip is a button; its inner frame holds RewardFont and the gem and money children.
		GameObject t = Texts (Child (init.rewardTip = With<UIButton> (Prefab ("RewardTip")), "Ranking_RewardTip"), "RewardFont");
		Child (t, "Ranking_Gem");
		Child (t, "Ranking_Money");
		init.everyDayBtn = With<Renderer> (Child (root, "EveryDay"));
		return root;
	}
}
