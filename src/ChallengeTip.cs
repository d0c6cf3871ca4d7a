/*
 * When the profile exists and no rank is set yet, Start picks a non-player entry from the
 * profile's rank list. It spawns that entry's head prefab as a child of this object and writes the
 * entry's name into the versus text.
 */
using UnityEngine;

public class ChallengeTip : MonoBehaviour
{
	public RankModel rankModel;
	public SpriteText vsText;

	void Start ()
	{
		if (StaticInfo.Profile != null && StaticInfo.CurrentRank == null) {
		int id = 0;
			// When isGudie1 and isGudie2 are false, isGudie3 is true and isGuideReward is false,
			// index 29 is used; otherwise the index is random.
			if(!StaticInfo.Profile.isGudie1 && !StaticInfo.Profile.isGudie2 && StaticInfo.Profile.isGudie3 && !StaticInfo.isGuideReward){
				id = 29;
			}else{
				id = Random.Range (0, StaticInfo.Profile.RankList.Count);
			}
			while (true) {
							if (!StaticInfo.Profile.RankList [id].IsPlayer) {
									break;
							}
							id = Random.Range (0, StaticInfo.Profile.RankList.Count);
					}
			rankModel = StaticInfo.Profile.RankList [id];
			
			int photoId = rankModel.PhotoId;
			
			// Every PhotoId above 40 loads Head100; for example, 57 becomes 100.
			if (photoId > 40) {
					photoId = 100;
			}
			GameObject head = (GameObject)Instantiate (Resources.Load ("UI/Ranking/Heads/Head" + photoId.ToString ()));			
			head.transform.localScale = new Vector3 (1, 1, 1);
			UIButton button = head.GetComponent<UIButton> ();
			button.width= 5.1f;
			button.height = 5.1f;
			head.transform.position = gameObject.transform.position + 
					new Vector3 (8f, 5f, -5f);
			head.transform.parent = gameObject.transform;
			vsText.Text = rankModel.Name+"挑战你";
		}
	}
	
	void Update ()
	{
	}
}
