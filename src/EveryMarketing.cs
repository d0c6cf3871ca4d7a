using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Timed pop-up offering one of three paid packs; only one pop-up exists at a time, held in
/// curMarketingTip.
/// </summary>
public class EveryMarketing : MonoBehaviour {

	public GameObject parent;

	public GameObject marketingTip;
	private GameObject curMarketingTip;

	public GameObject star;

	/// <summary>
	/// Static, so the schedule persists across instances and screen switches; it counts which
	/// period boundary is next.
	/// </summary>
	public static int multiply = 1;

	/// <summary>
	/// Period in minutes: the first pop-up comes near 0.11 min, later ones every 8 min once tipTime
	/// is raised.
	/// </summary>
	public static float tipTime = 0.11f;

	/// <summary>
	/// Static so the Yes handler knows which pack the open pop-up shows; valid values are 0 to 2,
	/// matching buyTip.
	/// </summary>
	public static int everyMarketId;

	public bool isCreateMarketing = false;

	/// <summary>
	/// Indexed by everyMarketId, so its length must stay 3.
	/// </summary>
	private string[] buyTip = new string[]{"极速飞行","甄选白富美","尊贵礼包"};

	private GameObject acObj;
	private AudioControlUI ac;

	// Use this for initialization
	void Start () {
	
	}

	public void Init(AudioControlUI acui)
	{
		this.ac = acui;
	}

	// Update is called once per frame
	void Update () {
		// Debug key that shows the pop-up at once, skipping the timer.
		if(Input.GetKeyDown(KeyCode.B))
		{
			CreateMarketingTip();
		}
	}

	public void UpdateMarketingTip()
	{
		// Fires during the last 0.03 min (about 1.8 s) before each multiple of tipTime*multiply.
		// With tipTime 8 and multiply 2, that is 15.97 to 16 min of Time.time.
		if((Time.time/60) % (tipTime*multiply) >= (tipTime*multiply) - 0.03f)
		{
			// The first hit switches to the 8-minute period; this exact float comparison only
			// matches the initial literal.
			if(tipTime == 0.11f)
			{
				tipTime = 8f;
			}
			// Advancing multiply stops the same window from firing again on the next frames.
			multiply++;
			if(!isCreateMarketing)
				isCreateMarketing = true;
		}

		// While the flag stays set, this runs every frame, but CreateMarketingTip does nothing
		// while a pop-up already exists.
		if(isCreateMarketing)
		{
			CreateMarketingTip();
		}
	}
	
	private void CreateMarketingTip()
	{
		if(curMarketingTip == null)
		{
			// Random.Range with int bounds excludes the maximum, so this gives 0, 1 or 2.
			everyMarketId = Random.Range(0, 3);

			curMarketingTip = (GameObject)GameObject.Instantiate(marketingTip);
			curMarketingTip.transform.parent = parent.transform;
			
			Transform mf = curMarketingTip.transform.FindChild("MarketingFrame");
			
			GameObject curStar = mf.FindChild("MarketingStar").gameObject;
			
			if(everyMarketId == 0)
			{
				mf.FindChild("MarketingPhoto2").gameObject.SetActiveRecursively(false);
				mf.FindChild("MarketingPhoto3").gameObject.SetActiveRecursively(false);

				// Pack 0 gets 3 stars spaced 3 units apart, centred on the pop-up: x = -3, 0, 3.
				for(int i=0;i<3;i++)
				{
					GameObject newStar = (GameObject)GameObject.Instantiate(curStar);
					newStar.transform.position = curMarketingTip.transform.position + 
						new Vector3(-3 + i*3, -3.4f, -3);
					newStar.transform.parent = mf.transform;
				}
			}
			else if(everyMarketId == 1)
			{
				mf.FindChild("MarketingPhoto1").gameObject.SetActiveRecursively(false);
				mf.FindChild("MarketingPhoto3").gameObject.SetActiveRecursively(false);
				
				// Pack 1 gets 4 stars at x = -4.5 to 4.5.
				for(int i=0;i<4;i++)
				{
					GameObject newStar = (GameObject)GameObject.Instantiate(curStar);
					newStar.transform.position = curMarketingTip.transform.position + 
						new Vector3(-4.5f + i*3, -3.4f, -3);
					newStar.transform.parent = mf.transform;
				}
			}
			else if(everyMarketId == 2)
			{
				mf.FindChild("MarketingPhoto1").gameObject.SetActiveRecursively(false);
				mf.FindChild("MarketingPhoto2").gameObject.SetActiveRecursively(false);
				
				// Pack 2 gets 5 stars at x = -6 to 6.
				for(int i=0;i<5;i++)
				{
					GameObject newStar = (GameObject)GameObject.Instantiate(curStar);
					newStar.transform.position = curMarketingTip.transform.position + 
						new Vector3(-6 + i*3, -3.4f, -3);
					newStar.transform.parent = mf.transform;
				}
			}


			// The template star is removed after cloning so only the copies stay visible.
			Destroy(curStar);
			curStar = null;
			
			UIButton uiButton = curMarketingTip.GetComponent<UIButton>();
			// EZ GUI calls the handler by method name, so renaming EZMarketingNo or EZMarketingYes
			// breaks these buttons silently.
			uiButton.scriptWithMethodToInvoke = this;
			uiButton.methodToInvoke = "EZMarketingNo";
			
			// The child named "MarketingNo" is wired to the Yes handler.
			UIButton yesButton = mf.transform.FindChild ("MarketingNo").GetComponent<UIButton>();
			yesButton.scriptWithMethodToInvoke = this;
			yesButton.methodToInvoke = "EZMarketingYes";
			
			UIButton noButton = mf.transform.FindChild ("MarketingExit").GetComponent<UIButton>();
			noButton.scriptWithMethodToInvoke = this;
			noButton.methodToInvoke = "EZMarketingNo";
			
			GameObject clockObj = curMarketingTip.transform.GetChild(0).gameObject;
			SpriteText clockTip = clockObj.transform.FindChild("MarketingFont").GetComponent<SpriteText>();
			clockTip.Text = buyTip[everyMarketId];

			// The audio controller is looked up once here if no object was found yet; this
			// replaces any controller passed to Init.
			if(acObj == null)
			{
				acObj = GameObject.Find("AudioControlUI");
				ac = acObj.GetComponent<AudioControlUI>();
			}
			ac.GetSource("Eff2").PlayOneShot(ac.clips[ac.GetAudioClip("Eff2")]);

			
			if(Application.platform == RuntimePlatform.Android)
			{
				// The count is reloaded from PlayerPrefs on each show so it survives restarts,
				// then written back.
				StaticTalkingData.PropellingShowCount = PlayerPrefs.GetInt("PropellingShowCount",0);
				StaticTalkingData.PropellingShowCount++;

				Dictionary<string,object> propellingMapFlyShowCount = new Dictionary<string, object>();
				propellingMapFlyShowCount.Add("count",StaticTalkingData.PropellingShowCount);
				PlayerPrefs.SetInt("PropellingShowCount",StaticTalkingData.PropellingShowCount);
			}
		}
	}

	private void EZMarketingYes()
	{
		// Pack 0 leaves RMBInit.typeOrder unchanged.
		if(everyMarketId == 1)
		{
			RMBInit.typeOrder = 2;
		}
		else if(everyMarketId == 2)
		{
			RMBInit.typeOrder = 4;
		}

		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);




		// Switches to the RMB screen by swapping the single current prefab and setting CarGarage
		// as the screen to return to.
		UISkip.lastScene = "CarGarage";
		LeavePrefabs lp = GameObject.Find ("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject obj = (GameObject)GameObject.Instantiate(lp.RMBPrefabs);
		obj.name = "RMBPrefabs";
		lp.curPrefabs = obj;
		lp.UIFixer(obj);



		ac.StopAll();
		
		if(curMarketingTip != null)
		{
			Destroy(curMarketingTip);
			curMarketingTip = null;
		}
		


		if(Application.platform == RuntimePlatform.Android)
		{
			// Unlike the show count, this read has no explicit default.
			StaticTalkingData.PropellingClickCount = PlayerPrefs.GetInt("PropellingClickCount");
			StaticTalkingData.PropellingClickCount++;
			
			Dictionary<string,object> propellingMapFlyClickCount = new Dictionary<string, object>();
			propellingMapFlyClickCount.Add("count",StaticTalkingData.PropellingClickCount);
			PlayerPrefs.SetInt("PropellingClickCount",StaticTalkingData.PropellingClickCount);
		}
	}
	
	private void EZMarketingNo()
	{
		if(curMarketingTip != null)
		{
			Destroy(curMarketingTip);
			curMarketingTip = null;
		}

		// Clearing the flag stops UpdateMarketingTip from reopening the pop-up before the next
		// timer window.
		isCreateMarketing = false;
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	public GameObject GetCurMarketingTip()
	{
		return curMarketingTip;
	}
}
