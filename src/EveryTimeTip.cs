using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Timed challenge pop-up that starts a run on a random unlocked map, and drives the marketing
/// timer.
/// </summary>
public class EveryTimeTip : MonoBehaviour {

	public GameObject parent;

	public GameObject guideTip;
	private GameObject curGuideTip;

	public GameObject challengeTip;
	private GameObject curChallengeTip;
	private bool isCreateChallengeTip = false;

	public EveryMarketing marketing;

	public static int multiply = 1;

	/// <summary>
	/// Period in minutes: the first window is near 1 min, then every 4 min after tipTime is raised.
	/// </summary>
	public static float tipTime = 1;

	private GameObject acObj;

	public AudioControlUI ac;

	/// <summary>
	/// Level index for each map; this is indexed by mapTypeId, so it needs at least as many entries
	/// as SelectMapInit.scene.
	/// </summary>
	private int[] endlessIndex = new int[8]{100,101,102,103,104,105,106,107};

	// Use this for initialization
	void Start () {

	}

	IEnumerator GuideChallengeTip()
	{
		yield return new WaitForSeconds(1.5f);
		CreateChallengeTip();
	}
	
	// Update is called once per frame
	void FixedUpdate () {

		// Debug key; it still works when the profile gates below would return early.
		if(Input.GetKeyDown(KeyCode.A))
		{
			CreateChallengeTip();
		}

		// Both timed pop-ups are suppressed while a profile exists with either flag off; with no
		// profile, they run.
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isShowMarketingAndChallenge == false)
			{
				return;
			}
		}

		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isBuyGame == false)
			{
				return;
			}
		}

		if(marketing != null)
		{
			marketing.UpdateMarketingTip();
		}
	
		EveryTimeCreateTip();
	}

	private void MarketingUpdate()
	{
		if(marketing != null)
		{
			marketing.UpdateMarketingTip();
		}
	}

	private void EveryTimeCreateTip()
	{
		// Same window test as EveryMarketing: the last 0.03 min before each multiple of
		// tipTime*multiply.
		if((Time.time/60) % (tipTime*multiply) >= (tipTime*multiply) - 0.03f)
		{
			if(tipTime == 1)
			{
				tipTime = 4f;
			}

			multiply++;


			if(!isCreateChallengeTip)
				isCreateChallengeTip = true;
		}


		// When a marketing pop-up is due, a pending challenge request is dropped. A challenge
		// opens only while no marketing pop-up is on screen.
		if(marketing != null)
		{
			if(marketing.isCreateMarketing)
			{
				if(curChallengeTip == null)
				{
					isCreateChallengeTip = false;
				}
			}

			if(isCreateChallengeTip)
			{
				if(marketing.GetCurMarketingTip() == null)
				{
					CreateChallengeTip();
				}
			}
		}
		else
		{
			if(isCreateChallengeTip)
			{
				CreateChallengeTip();
			}
		}
	}

	private void CreateChallengeTip()
	{
		if(curChallengeTip == null)
		{
			curChallengeTip = (GameObject)GameObject.Instantiate(challengeTip);
			curChallengeTip.transform.position = new Vector3(0f, 0f, -2f);
			curChallengeTip.transform.parent = parent.transform;
			
			GameObject clockObj = curChallengeTip.transform.GetChild(0).gameObject;
			
			UIButton yesTip = clockObj.transform.FindChild("ChallengeYes").GetComponent<UIButton>();
			yesTip.scriptWithMethodToInvoke = this;
			yesTip.methodToInvoke = "EZChallengeYes";
			
			UIButton noTip = clockObj.transform.FindChild("ChallengeNo").GetComponent<UIButton>();
			noTip.scriptWithMethodToInvoke = this;
			noTip.methodToInvoke = "EZChallengeNo";

			// The first created pop-up finds the audio controller and passes it to marketing,
			// which needs it for its button sounds.
			if(acObj == null)
			{
				acObj = GameObject.Find("AudioControlUI");
				ac = acObj.GetComponent<AudioControlUI>();

				if(marketing != null)
				{
					marketing.Init(ac);
				}
			}

			ac.GetSource("Eff2").PlayOneShot(ac.clips[ac.GetAudioClip("Eff2")]);
			

			if(Application.platform == RuntimePlatform.Android)
			{
				StaticTalkingData.ChallengeShowCount = PlayerPrefs.GetInt("ChallengeShowCount");
				StaticTalkingData.ChallengeShowCount++;

				Dictionary<string,object> challengeMapCount = new Dictionary<string, object>();
				challengeMapCount.Add("count",StaticTalkingData.ChallengeShowCount);
				PlayerPrefs.SetInt("ChallengeShowCount",StaticTalkingData.ChallengeShowCount);
			}
		}
	}

	private void EZChallengeYes()
	{
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);

		//查看暂时解锁的地图数量
		int openCount = SelectMapInit.isLock.Length;
		// openCount becomes the index of the first locked map. If none are locked, it stays the map count.
		for (int i = 0; i < SelectMapInit.isLock.Length; i++) {
			if(SelectMapInit.isLock[i])
			{
				openCount = i;
				break;
			}
		}
		
		StaticInfo.CurrentRank = curChallengeTip.transform.GetChild(0).GetComponent<ChallengeTip>().rankModel;
		
		//从解锁的地图中随机一个场景
		SelectMapInit.mapTypeId = Random.Range(0,openCount);
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];

		
		StaticInfo.SelectedLevelIndex = endlessIndex[SelectMapInit.mapTypeId];
		// Mode 2 pairs with the endless level indices above.
		CoverEvent.modelType = ModelType.SelectMapModel;
		
		//直接跳到选择车辆界面
		UISkip.lastScene = "Cover";
		LeavePrefabs lp = GameObject.Find ("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject obj = (GameObject)GameObject.Instantiate(lp.selectPlayerPrefabs);
		obj.name = "SelectPlayerPrefabs";
		lp.curPrefabs = obj;
		lp.UIFixer(obj);
		

		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		ac.StopAll();
		
		if(curChallengeTip != null)
		{
			Destroy(curChallengeTip);
			curChallengeTip = null;
		}

		if(Application.platform == RuntimePlatform.Android)
		{
			StaticTalkingData.ChallengeClickCount = PlayerPrefs.GetInt("ChallengeClickCount");
			StaticTalkingData.ChallengeClickCount++;

			Dictionary<string,object> challengeMapClickCount = new Dictionary<string, object>();
			challengeMapClickCount.Add("count",StaticTalkingData.ChallengeClickCount);
			PlayerPrefs.SetInt("ChallengeClickCount",StaticTalkingData.ChallengeClickCount);
		}

	}


	private void EZChallengeNo()
	{
		if(curChallengeTip != null)
		{
			Destroy(curChallengeTip);
			curChallengeTip = null;
		}

		isCreateChallengeTip = false;
		// Clears the rank chosen for a challenge so a later normal run does not inherit it.
		StaticInfo.CurrentRank = null;

		if(ac != null)
		{
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
		}
	}
	
}
