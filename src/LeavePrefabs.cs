using UnityEngine;

/// <summary>
/// Owns the single active menu screen; every screen switch destroys curPrefabs and instantiates a
/// replacement.
/// </summary>
public class LeavePrefabs : MonoBehaviour {

	public GameObject coverPrefabs;
	public GameObject carGaragePrefabs;
	public GameObject selectMapPrefabs;
	public GameObject selectLevelPrefabs;
	public GameObject selectPlayerPrefabs;
	public GameObject shopPrefabs;
	public GameObject strengthenPrefabs;
	public GameObject RMBPrefabs;
	public GameObject rankingPrefabs;
	public GameObject rewardPrefabs;

	public UIScreenFixer fixer;

	[HideInInspector]
	public GameObject curPrefabs;

	// Use this for initialization
	void Start () {
		
		// UISkip.curScene selects the starting screen. Values outside the enum leave curPrefabs
		// null, and UIFixer then receives null.
		if(UISkip.curScene == (int)UISkip.UIScene.Loading)
		{
			// The loading screen comes from Resources instead of an inspector field and is not
			// passed through the screen fixer.
			curPrefabs = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
			curPrefabs.name = "LoadingPrefabs";
		}
		else if(UISkip.curScene == (int)UISkip.UIScene.CarGarage)
		{
			curPrefabs = (GameObject)Instantiate(carGaragePrefabs);
			curPrefabs.name = "CarGaragePrefabs";
		}
		else if(UISkip.curScene == (int)UISkip.UIScene.Cover)
		{
			curPrefabs = (GameObject)Instantiate(coverPrefabs);
			curPrefabs.name = "CoverPrefabs";
		}
		else if(UISkip.curScene == (int)UISkip.UIScene.RMB)
		{
			curPrefabs = (GameObject)Instantiate(RMBPrefabs);
			curPrefabs.name = "RMBPrefabs";
		}
		else if(UISkip.curScene == (int)UISkip.UIScene.Shop)
		{
			curPrefabs = (GameObject)Instantiate(shopPrefabs);
			curPrefabs.name = "ShopPrefabs";
		}
		else if(UISkip.curScene == (int)UISkip.UIScene.SelectLevel)
		{
			curPrefabs = (GameObject)Instantiate(selectLevelPrefabs);
			curPrefabs.name = "SelectLevelPrefabs";
		}
		else if(UISkip.curScene == (int)UISkip.UIScene.SelectMap)
		{
			curPrefabs = (GameObject)Instantiate(selectMapPrefabs);
			curPrefabs.name = "SelectMapPrefabs";
		}
		else if(UISkip.curScene == (int)UISkip.UIScene.Strengthen)
		{
			curPrefabs = (GameObject)Instantiate(strengthenPrefabs);
			curPrefabs.name = "StrengthenPrefabs";
		}
		else if(UISkip.curScene == (int)UISkip.UIScene.Reward)
		{
			curPrefabs = (GameObject)Instantiate(rewardPrefabs);
			curPrefabs.name = "RewardPrefabs";
		}
		else if(UISkip.curScene == (int)UISkip.UIScene.Ranking)
		{
			curPrefabs = (GameObject)Instantiate(rankingPrefabs);
			curPrefabs.name = "RankingPrefabs";
		}

		if(UISkip.curScene != (int)UISkip.UIScene.Loading)
		{
			UIFixer(curPrefabs);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called after every screen instantiation, including those made from EveryMarketing and
	/// EveryTimeTip.
	/// </summary>
	public void UIFixer(GameObject UIItem)
	{
		fixer.Fixer(UIItem);
	}
}
