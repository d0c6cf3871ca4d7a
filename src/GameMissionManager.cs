/*
 * Creates the big mission banner and the small mission pop-ups under this object and coordinates
 * them. It sends the current small mission in only after the banner has settled and two seconds
 * have passed. Neither is created while the profile has any guide flag set.
 */
using UnityEngine;

public class GameMissionManager : MonoBehaviour 
{
	public GameObject bigMission;
	public GameObject bigHang;
	public GameObject smallMissions;
	public GameObject smallHang;
	GameSmallMission curGsm;
	GameBigMission curGbm;
	float beginTime = 0;
	
	void Start () 
	{
		CreateBihMission();
	}
	
	void Update()
	{
		if(curGbm != null)
		{	
			// beginTime is never reset, so after the first 2 seconds each new small mission is
			// sent in as soon as the banner has settled. While the banner is still moving, the
			// small mission is held back.
			if(curGbm.IsUp() == false && curGbm.IsIn() == false)
			{
				beginTime += Time.deltaTime;
				if(beginTime >= 2)
				{
					if(curGsm != null)
					{
						curGsm.SetIn(true);
					}
				}
			}
			else
			{
				if(curGsm != null)
				{
					curGsm.SetIn(false);
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.K))
		{
			GetGSM().FinishCondition();
			CreateSmallMission(3);
		}
	}
	
	public void CreateBihMission()
	{
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isGudie1 == true || StaticInfo.Profile.isGudie2 == true || StaticInfo.Profile.isGudie3 == true)
				return;
		}
		
		GameObject curObj = (GameObject)Instantiate(bigMission);
		// GameBigMission.Start later moves the banner to its own spot beside the UI object, so
		// this offset only lasts until then.
		curObj.transform.position = transform.position + new Vector3(-45, -8, 17);
		curObj.transform.parent = transform;
		curGbm = curObj.GetComponent<GameBigMission>();
		curGbm.bigHang = bigHang;
	}
	
	public void Clear()
	{
		if(curGsm != null)
		{
			curGsm.FailCondition();
		}
	}
	
	public void CreateSmallMission(int id)
	{
		
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isGudie1 == true || StaticInfo.Profile.isGudie2 == true || StaticInfo.Profile.isGudie3 == true)
				return;
		}
		// The previous small mission is told to leave, and it destroys itself. The new one starts
		// held back until Update sends it in.
		Clear();
		
		GameObject curObj = (GameObject)Instantiate(smallMissions);
		// Adds this object's position to the prefab's own position.
		curObj.transform.position += transform.position;
		curObj.transform.parent = transform;
		curGsm = curObj.GetComponent<GameSmallMission>();
		curGsm.SetMission(id);
		curGsm.smallHang = smallHang;
		curGsm.SetIn(false);
	}
	
	public GameSmallMission GetGSM()
	{
		return curGsm;
	}
}
