/*
 * Builds the map-selection scroll list and animates its highlight. Start creates one list item per
 * theme, wires each to MapEvent.EZTheme1 to EZTheme8, dims locked themes under a lock icon, and
 * adds star-count text in modes other than SelectMapModel. The static mapTypeId, isLock and scene
 * fields are shared with MapEvent, which changes mapTypeId on taps. FixedUpdate sees that change
 * and moves the scale animation and the pulsing click effect to the new item. OpenMapLock
 * refreshes isLock from SelectLevelInit.
 */
using UnityEngine;

public class SelectMapInit : MonoBehaviour {
	public enum mapTypeEnum{theme1,theme2,theme3,theme4,theme5,theme6,theme7,theme8}
	/// <summary>
	/// Selected theme index; being static, it survives scene loads. It indexes isLock, scene and
	/// the list items.
	/// </summary>
	public static int mapTypeId = 0;
	public static bool[] isLock = new bool[]{false,false,false,false,false,true,true,true};

	public GameObject parent;

	private int lastMapId;

	public GameObject rankingBtn;

	public UIScrollList sl;
	public int themeCount;
	public GameObject[] theme;
	public GameObject lockObj;
	public MapEvent mapEvent;
	public GameObject clickEffect;
	private GameObject curClickEffect;
	private float effectAlpha;
	private bool isEffectAlpha = true;

	/// <summary>
	/// Scene name for each theme, copied into StaticInfo.SelectSC.
	/// </summary>
	public static string[] scene = new string[]{"SC1","SC2","SC3","SC1","SC2","SC3","SC1","SC1"};

	private GameObject[] lockObjs;
	private float lockAlpha;
	private bool islockAlpha = true;

	private UIListItem[] listItems;
	
	public GameObject starTextObj;
	public SpriteText[] starText;

	public AnimationClip clip;

	public GameObject guideTip;
	
	/// <summary>
	/// themeCount must not exceed the lengths of theme, isLock and scene (8), because all of them
	/// are indexed by the same i.
	/// </summary>
	void Start () {
		lockObjs = new GameObject[scene.Length];
		listItems = new UIListItem[themeCount];
		starText = new SpriteText[themeCount];

		if(CoverEvent.modelType == ModelType.SelectMapModel){
			rankingBtn.SetActiveRecursively(true);
		}else{
			rankingBtn.SetActiveRecursively(false);
		}

		SelectLevelInit.ResetLevelStarVelue();
		Animation anim = null;
		for(int i=0;i<themeCount;i++){
			listItems[i] = (UIListItem)sl.CreateItem(theme[i]);
			listItems[i].gameObject.name = "theme"+i;

			listItems[i].scriptWithMethodToInvoke = mapEvent;
			listItems[i].methodToInvoke = "EZTheme"+(i+1).ToString();
			// Locked themes show the stars needed to unlock them, and unlocked ones show earned
			// stars out of 16*3 = 48.
			if(isLock[i]){
				listItems[i].gameObject.renderer.material.color = new Color(0.35f,0.35f,0.35f,1f);
				lockObjs[i] = (GameObject)Instantiate(lockObj);
				lockObjs[i].transform.position = listItems[i].gameObject.transform.position + new Vector3(0f,0f,-2f);
				lockObjs[i].transform.localScale = new Vector3(0.7f,0.7f,0.7f);
				lockObjs[i].transform.parent = listItems[i].gameObject.transform;
				if(CoverEvent.modelType != ModelType.SelectMapModel){
					GameObject tempTextObj = (GameObject)Instantiate(starTextObj);
					tempTextObj.transform.position = listItems[i].transform.position + new Vector3(0f,0f,-1f);
					tempTextObj.transform.parent = listItems[i].transform;
					starText[i] = tempTextObj.transform.GetChild(0).GetComponent<SpriteText>();
					starText[i].Text = SelectLevelInit.levelNeedStar[i].ToString();
				}
			}else{
				if(CoverEvent.modelType != ModelType.SelectMapModel){
					GameObject tempTextObj = (GameObject)Instantiate(starTextObj);
					tempTextObj.transform.position = listItems[i].transform.position + new Vector3(4.1f,-6.1f,-0.5f);
					tempTextObj.transform.parent = listItems[i].transform;
					starText[i] = tempTextObj.transform.GetChild(0).GetComponent<SpriteText>();
					SelectLevelInit.InitLevelStar(i);
					starText[i].Text = SelectLevelInit.curLevelStarCount[i].ToString() + "/" + 16*3;
				}
			}
			// Every item gets the frameScale clip without autoplay, so only the selected item is
			// animated.
			anim = listItems[i].gameObject.AddComponent<Animation>();
			anim.AddClip(clip,"frameScale");
			anim.playAutomatically = false;
		}
		lastMapId = mapTypeId;
		listItems[mapTypeId].animation.Play("frameScale");

		curClickEffect = (GameObject)Instantiate(clickEffect);
		curClickEffect.transform.position = listItems[mapTypeId].gameObject.transform.position + new Vector3(0f,0.5f,-2f);
		curClickEffect.transform.parent = parent.transform;

		anim = curClickEffect.AddComponent<Animation>();
		anim.AddClip(clip,"frameScale");
		anim.playAutomatically = false;
		curClickEffect.animation.Play("frameScale");

		StaticInfo.SelectSC = scene[mapTypeId];
		// Matches EZTheme1 to EZTheme3, so entering with theme 0 to 2 selected sets level index
		// 100 to 102.
		if(CoverEvent.modelType == ModelType.SelectMapModel){
			if(mapTypeId == 0){
				StaticInfo.SelectedLevelIndex = 100;
			}else if(mapTypeId == 1){
				StaticInfo.SelectedLevelIndex = 101;
			}else if(mapTypeId == 2){
				StaticInfo.SelectedLevelIndex = 102;
			}
		}
	}

	void FixedUpdate(){
		// Lock icons pulse alpha between 0.2 and 1 at 0.008 per step, about 100 steps each way.
		// The click effect below uses 0.02 per step, about 40 steps.
		if(islockAlpha){
			lockAlpha += 0.008f;
			if(lockAlpha >= 1f){
				islockAlpha = false;
			}
		}else{
			lockAlpha -= 0.008f;
			if(lockAlpha < 0.2f){
				islockAlpha = true;
			}
		}
		for(int i=0;i<themeCount;i++){
			if(isLock[i]){
				lockObjs[i].renderer.material.color = new Color(0.5f,0.5f,0.5f,lockAlpha);
			}
		}

		if(isEffectAlpha){
			effectAlpha += 0.02f;
			if(effectAlpha >= 1f){
				isEffectAlpha = false;
			}
		}else{
			effectAlpha -= 0.02f;
			if(effectAlpha < 0.2f){
				isEffectAlpha = true;
			}
		}
		curClickEffect.renderer.material.color = new Color(0.5f,0.5f,0.5f,effectAlpha);
		// Placed again every step so the effect follows the selected item while the list scrolls.
		curClickEffect.transform.position = listItems[mapTypeId].gameObject.transform.position + new Vector3(0f,0.5f,-2f);
		curClickEffect.transform.localScale = sl.transform.localScale;

		// When MapEvent has changed mapTypeId, the old item stops and goes back to scale 1, and
		// the new item and the effect restart the animation.
		if(lastMapId != mapTypeId){
			listItems[lastMapId].animation.Stop("frameScale");
			listItems[lastMapId].transform.localScale = new Vector3(1f,1f,1f);
			listItems[mapTypeId].animation.Stop("frameScale");
			listItems[mapTypeId].animation.Play("frameScale");
			curClickEffect.animation.Stop("frameScale");
			curClickEffect.animation.Play("frameScale");
			lastMapId = mapTypeId;
		}
	}

	/// <summary>
	/// isLock[i] takes the value of SelectLevelInit.levelLock[i,0], so that array's first dimension
	/// must be at least isLock.Length (8).
	/// </summary>
	public static void OpenMapLock(){
		for(int i=0;i<isLock.Length;i++){
			if(!SelectLevelInit.levelLock[i,0]){
				isLock[i] = false;
			}else{
				isLock[i] = true;
			}
		}
	}

}
