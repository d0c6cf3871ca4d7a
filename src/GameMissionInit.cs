/*
 * Drives the mission rows on the in-game screen. In level mode, Start fills three rows from
 * StaticInfo.CurrentLevel and Update slides them in one after another; once all have settled, it
 * marks rows 2 and 3 finished when StaticInfo reports their missions complete. In endless mode
 * only row 1 is used: EndlessFinishMission marks it done and slides it out, and OpenNextMission
 * waits 3 seconds before ResetEndlessMission restores it with new text and slides it in again.
 * Finishing a row swaps its MissionFrame1 child for a MissionFrame2 copy and adds a star child;
 * resetting reverses this by child name.
 */
using UnityEngine;

public class GameMissionInit : MonoBehaviour 
{
	public GameObject missionHang1;
	public GameObject missionHang2;
	public GameObject missionHang3;
	public GameObject missionObj1;
	public GameObject missionObj2;
	public GameObject missionObj3;
	public SpriteText missionFont1;
	public SpriteText missionFont2;
	public SpriteText missionFont3;
	public GameObject starHang1;
	public GameObject starHang2;
	public GameObject starHang3;
	public GameObject missionFrame1;
	public GameObject missionFrame;
	GameObject curMissionFrame1;
	public GameObject missionStar;
	private LevelModel lm;
	public GameObject item;
	float curTime;
	float endlessInTime;
	bool IsEndlessIn;
	/// <summary>
	/// Each row's slide-in flag stays true until that row reaches its hang point; rows are marked
	/// finished only after all three flags are false.
	/// </summary>
	bool isMission1Ani = true;
	bool isMission2Ani = true;
	bool isMission3Ani = true;
	bool canFinishMission2 = true;
	bool canFinishMission3 = true;
	/// <summary>
	/// Lets the endless row be marked finished only once per round; ResetEndlessMission sets it
	/// back to true.
	/// </summary>
	bool isOnlyFinish = true;
	/// <summary>
	/// Mission index and value stored by OpenNextMission or InitEndlessMission, used for the text
	/// of the next endless round.
	/// </summary>
	int missionID;
	int missionValue;
	bool isOpenNext = false;
	float nextTime = 0;
	
	void Start () 
	{
		if(CoverEvent.modelType == ModelType.SelectMapModel)
		{
			curMissionFrame1 = missionObj1.transform.FindChild("MissionFrame1").gameObject;
			// Endless mode hides rows 2 and 3 for the whole scene.
			missionHang2.SetActiveRecursively(false);
			missionHang3.SetActiveRecursively(false);
		}
		else
		{
			lm = StaticInfo.CurrentLevel;
			if(lm != null)
			{
				missionFont1.Text = MissionShow.GetToFinish(lm.LevelTip);
				missionFont2.Text = InitFont(lm.Mission1Index, lm.Mission1Value);
				missionFont3.Text = InitFont(lm.Mission2Index, lm.Mission2Value);
			}
		}
	}
	
	/// <summary>
	/// Maps a ScenesControler mission index to its MissionShow text, and passes value only to the
	/// counted missions. An index that matches none returns an empty string, so the row shows
	/// blank.
	/// </summary>
	public string InitFont(int index, int value)
	{
		if(index == ScenesControler.FullHealth)
		{
			return MissionShow.FullHpFinish();
		}
		
		if(index == ScenesControler.GetCoin)
		{
			return MissionShow.CollectMoney(value);
		}
		
		if(index == ScenesControler.GetBigCoin)
		{
			return MissionShow.CollectBigMoney(value);
		}
		
		if(index == ScenesControler.SpeedUp5)
		{
			return MissionShow.NitrogenSpeed(value);
		}
		
		if(index == ScenesControler.Fly)
		{
			return MissionShow.UseFlyCount(value);
		}
		
		if(index == ScenesControler.Rush)
		{
			return MissionShow.UseRocketCount(value);
		}
		
		if(index == ScenesControler.Jump)
		{
			return MissionShow.DoubleJumpCount(value);
		}
		
		if(index == ScenesControler.UseEmily)
		{
			return MissionShow.UseEmilyPass();
		}
		
		if(index == ScenesControler.UseHonor)
		{
			return MissionShow.UseHonorPass();
		}
		return string.Empty;
	}
	
	void Update () 
	{
		// Pressing L runs a full endless round: it finishes row 1, then queues the next mission
		// with index 0 and value 0.
		if(Input.GetKeyDown(KeyCode.L))
		{
			EndlessFinishMission();
			OpenNextMission(0, 0);
		}
		if(CoverEvent.modelType ==ModelType.SelectMapModel)
		{
			if(isOpenNext)
			{
				// After 3 seconds the row is rebuilt. endlessInTime is also cleared here, so the
				// next slide-out waits its full 2 seconds.
				nextTime += Time.deltaTime;
				if(nextTime >= 3)
				{
					ResetEndlessMission();
					isOpenNext = false;
					nextTime = 0;
					endlessInTime = 0;
				}
			}
			if(IsEndlessIn)
			{
				endlessInTime += Time.deltaTime;
				// Slides left 0.6 units per frame with no stopping point, until
				// ResetEndlessMission clears IsEndlessIn.
				if(endlessInTime >= 2)
				{
					missionObj1.transform.Translate(Vector3.left * 0.6f);
				}
			}
			else
			{
				// ResetEndlessMission clears curTime, so in each round row 1 slides in again after
				// 1 second.
				curTime += Time.deltaTime;
				if(isMission1Ani && curTime >= 1.0f)
				{
					missionObj1.transform.Translate(Vector3.right * 0.6f);
					if(missionObj1.transform.position.x >= missionHang1.transform.position.x)
					{
						missionObj1.transform.position = missionHang1.transform.position;
						isMission1Ani = false;
					}
				}
			}
			
		}
		else
		{
			// These completion checks sit before the early return so they keep running after the
			// slide-ins end; canFinishMission2 and canFinishMission3 make sure each row is
			// finished only once.
			if(StaticInfo.Mission1Complete && isMission1Ani == false && isMission2Ani == false && isMission3Ani == false && canFinishMission2)
			{
				//complete
				FinishMission(missionObj2, missionHang2, starHang2);
				canFinishMission2 = false;
			}
			
			if(StaticInfo.Mission2Complete && isMission1Ani == false && isMission2Ani == false && isMission3Ani == false && canFinishMission3)
			{
				//complete
				FinishMission(missionObj3, missionHang3, starHang3);
				canFinishMission3 = false;
			}
			if(isMission1Ani == false && isMission2Ani == false && isMission3Ani == false)
				return;
			
			curTime += Time.deltaTime;
			// Rows start moving at 1.0, 2.3 and 3.6 seconds and move 0.6 units per frame; each
			// stops when its x reaches its hang point and snaps onto it.
			if(isMission1Ani && curTime >= 1.0f)
			{
				missionObj1.transform.Translate(Vector3.right * 0.6f);
				if(missionObj1.transform.position.x >= missionHang1.transform.position.x)
				{
					missionObj1.transform.position = missionHang1.transform.position;
					isMission1Ani = false;
				}
			}
			
			if(isMission2Ani && curTime >= 2.3f)
			{
				missionObj2.transform.Translate(Vector3.right * 0.6f);
				if(missionObj2.transform.position.x >= missionHang2.transform.position.x)
				{
					missionObj2.transform.position = missionHang2.transform.position;
					isMission2Ani = false;
				}
			}
			
			if(isMission3Ani && curTime >= 3.6f)
			{
				missionObj3.transform.Translate(Vector3.right * 0.6f);
				if(missionObj3.transform.position.x >= missionHang3.transform.position.x)
				{
					missionObj3.transform.position = missionHang3.transform.position;
					isMission3Ani = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces the row's MissionFrame1 child with a new frame that takes the old frame's position
	/// and item's scale. It also adds a star at starHang, moved 2 units toward negative z. Setting
	/// the parent after the world position keeps each placement.
	/// </summary>
	void FinishMission(GameObject obj, GameObject hang, GameObject starHang)
	{
		if(obj == null)
			return;
		
		GameObject missionFrameObj = obj.transform.FindChild("MissionFrame1").gameObject;
		GameObject curObjMissionFrame = (GameObject)Instantiate(missionFrame);
		curObjMissionFrame.name = "MissionFrame2";
		curObjMissionFrame.transform.localScale = item.transform.localScale;
		curObjMissionFrame.transform.position = missionFrameObj.transform.position;
		curObjMissionFrame.transform.parent = obj.transform;
		Destroy(missionFrameObj);
		
		GameObject curObjStar = (GameObject)Instantiate(missionStar);
		curObjStar.name = "star";
		curObjStar.transform.position = starHang.transform.position + new Vector3(0, 0, -2);
		curObjStar.transform.parent = obj.transform;
	}
	
	public void ResetEndlessMission()
	{
		// Needs the MissionFrame2 and star children that FinishMission creates, so it must run
		// after EndlessFinishMission has finished the row. The replacement is named MissionFrame1
		// so that FinishMission can find it in the next round.
		GameObject missionFrameObj = missionObj1.transform.FindChild("MissionFrame2").gameObject;
		GameObject curObjMissionFrame = (GameObject)Instantiate(missionFrame1);
		curObjMissionFrame.name = "MissionFrame1";
		curObjMissionFrame.transform.localScale = item.transform.localScale;
		curObjMissionFrame.transform.position = missionFrameObj.transform.position;
		curObjMissionFrame.transform.parent = missionObj1.transform;
		Destroy(missionFrameObj);
		
		GameObject curStar = missionObj1.transform.FindChild("star").gameObject;
		if(curStar != null)
		{
			Destroy(curStar);
		}
		// Clearing IsEndlessIn and curTime and setting isMission1Ani makes Update slide the row in
		// again after 1 second; isOnlyFinish lets the row be finished once more.
		missionFont1.Text = InitFont(missionID, missionValue);
		IsEndlessIn = false;
		curTime = 0;
		isMission1Ani = true;
		isOnlyFinish = true;
	}
	
	/// <summary>
	/// Finishes row 1 in level mode; Update never finishes this row itself.
	/// </summary>
	public void FinishMissionDaoDaZhongDian()
	{
		FinishMission(missionObj1, missionHang1, starHang1);
	}
	
	public void EndlessFinishMission()
	{
		// isOnlyFinish stops a second call in the same round from stacking frames and stars, but
		// every call still starts the slide-out.
		if(isOnlyFinish)
		{
			FinishMission(missionObj1, missionHang1, starHang1);
			isOnlyFinish = false;
		}
		IsEndlessIn = true;
	}
	
	/// <summary>
	/// Only stores the mission and starts the 3-second wait in Update; the text changes later, in
	/// ResetEndlessMission.
	/// </summary>
	public void OpenNextMission(int index, int value)
	{
		missionID = index;
		missionValue = value;
		isOpenNext = true;
	}
	
	/// <summary>
	/// Sets row 1's text immediately, with no 3-second wait and no reset.
	/// </summary>
	public void InitEndlessMission(int index, int value)
	{
		missionID = index;
		missionValue = value;
		missionFont1.Text = InitFont(missionID, missionValue);
	}
}
