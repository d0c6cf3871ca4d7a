using UnityEngine;

// The level-select screen (SelectLevel prefab) and the level tables. The tables are [map, level] arrays that
// LogoInit/LoadingInit point at the profile's own arrays, so changes here are the profile's.
// Builds 16 level cards on the LevelGlide strip with their lock or stars; once LevelEvent sets isInGame it
// waits for the go button's animation and opens the loading screen for the chosen level.
public class SelectLevelInit : MonoBehaviour {
	public static int levelId = 0;
	public static bool[,] levelLock;
	public static bool[,] levelFirstReward;
	public static int[,] levelStar;
	public static int randShowReward;
	public static int lastPlayerId = 1;
	// Total stars needed to open each map.
	public static int[] levelNeedStar = new int[]{0,18,36,54,72,90,108,126};
	public static int[] curLevelStarCount = new int[8];
	public static int curAllStarCount;

	public GameObject parent;
	public LevelGlide glide;
	public LevelEvent levelEvent;
	public GameObject frame;
	public GameObject lockObj;
	public GameObject star;
	public GameObject guideTip;
	public GameObject comingsoon;

	public bool isInGame = false;
	public int curFrameId;
	private GameObject curTip;

	public static void ResetLevelStarVelue(){
		curAllStarCount = 0;
		for(int i=0;i<curLevelStarCount.Length;i++){
			curLevelStarCount[i] = 0;
		}
	}

	/// <summary>
	/// Counts the map's stars and adds them to curAllStarCount; call ResetLevelStarVelue first.
	/// </summary>
	public static void InitLevelStar(int map){
		int count = 0;
		for(int l=0;l<levelStar.GetLength(1);l++){
			count += levelStar[map,l];
		}
		curLevelStarCount[map] = count;
		curAllStarCount += count;
	}

	void Start () {
		int map = SelectMapInit.mapTypeId;
		curFrameId = levelId;
		GameObject[] cards = new GameObject[16];
		for(int i=0;i<cards.Length;i++){
			// Cards sit 18 units apart, the strip's snap step; LevelGlide tells them apart by name.
			cards[i] = (GameObject)Instantiate(frame);
			cards[i].name = "frame"+i;
			cards[i].transform.position = glide.transform.position + new Vector3(i*18f,0f,-1f);
			cards[i].transform.parent = glide.transform;
			UIButton ub = cards[i].GetComponent<UIButton>();
			ub.scriptWithMethodToInvoke = levelEvent;
			ub.methodToInvoke = "EZFrame"+(i+1);
			if(levelLock[map,i]){
				GameObject l = (GameObject)Instantiate(lockObj);
				l.transform.position = cards[i].transform.position + new Vector3(0f,0f,-1f);
				l.transform.parent = cards[i].transform;
			}else{
				for(int s=0;s<levelStar[map,i];s++){
					GameObject st = (GameObject)Instantiate(star);
					st.transform.position = cards[i].transform.position + new Vector3(-3f+s*3f,-5f,-1f);
					st.transform.parent = cards[i].transform;
				}
			}
		}
		glide.frames = cards;
		// Until the tutorial is done a tip points the new player at the open level.
		if(StaticInfo.Profile != null && StaticInfo.Profile.isGudie3){
			CreateTip(guideTip);
		}
	}

	void Update () {
		if(isInGame && !levelEvent.btnGo.animation.IsPlaying("LevelBtnGo")){
			LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
			Destroy(lp.curPrefabs);
			GameObject go = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			go.name = "LoadingPrefabs";
			lp.curPrefabs = go;
			Destroy(GameObject.Find("AudioControlUI"));
		}
	}

	/// <summary>
	/// One tip at a time; a tap on it calls LevelEvent.EZGuideTip, which closes it.
	/// </summary>
	void CreateTip(GameObject tip){
		if(curTip == null){
			curTip = (GameObject)Instantiate(tip);
			curTip.transform.position = parent.transform.position + new Vector3(0f,0f,-5f);
			curTip.transform.parent = parent.transform;
			UIButton ub = curTip.GetComponent<UIButton>();
			ub.scriptWithMethodToInvoke = levelEvent;
			ub.methodToInvoke = "EZGuideTip";
		}
	}

	public void CreateComingsoon(){
		CreateTip(comingsoon);
	}

	public void DestroyGuideTip(){
		if(curTip != null){
			Destroy(curTip);
			curTip = null;
		}
	}
}
