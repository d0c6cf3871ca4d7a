/*
 * Animates one small mission pop-up. On its first fixed step it records a target height 4.4 above
 * its start, jumps to x = -45 and becomes visible. After SetIn(true) it slides right to smallHang,
 * waits 1 second, rises to the target height and pulses its Plaint child. FinishCondition or
 * FailCondition makes it wait 1.5 seconds, slide left past x = -45 and destroy itself; finishing
 * also shows the gou child and hides Plaint.
 */
using UnityEngine;

public class GameSmallMission : MonoBehaviour 
{
	public GameObject smallHang;
	public GameObject gou;
	public GameObject plaint;
	public SpriteText font;
	float curPlaintScale = 1;
	bool isSavePosX = true;
	bool isIn = false;
	float upTimeCount;
	bool isUp = false;
	float leaveTimeCount;
	bool isLeaving = false;
	bool isPlaintScale = false;
	int countPlaintScale = 0;
	float finishConditionTime = 0;
	bool isResetMission = false;
	float tempMoveX = 0;
	float targetY = 0;
	bool isGouActive = false;
	bool isPlaintActive = false;
	
	/// <summary>
	/// SetMission indexes these ten captions, so valid ids run from 0 to 9.
	/// </summary>
	string[] text = new string[]{"收集3枚大金币 +15金币",
									"氮气加速5档 +50金币",
									"30秒内不受伤 +50金币",
									"飞行喷射1次 +100金币",
									"飞行喷射3次 +1000金币",
									"使用Emily通关 +1200金币",
									"使用Honor通关 +1000金币",
									"火箭喷射1次 +500金币",
									"复活1次 +2000金币",
									"火箭喷射2次 +2000金币"};
	
	void Start () 
	{
		plaint = transform.FindChild("Plaint").gameObject;
		gou = transform.FindChild("Gou").gameObject;
		isGouActive = false;
		isPlaintActive = true;
		// Alpha 0 hides the pop-up until the first fixed step moves it to x = -45 and sets alpha
		// back to 1.
		renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0);
		isPlaintScale = false;
	}
	
	void FixedUpdate () 
	{
		// Active states are reapplied on every step. gou is only forced off here; FinishCondition
		// turns it on directly.
		plaint.SetActiveRecursively(isPlaintActive);
		if(isGouActive == false)
		{
			gou.SetActiveRecursively(isGouActive);
		}
		
		if(isSavePosX)
		{
			targetY = transform.position.y + 4.4f;
			tempMoveX = transform.position.x;
			transform.position = new Vector3(-45, transform.position.y, transform.position.z);
			renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
			isSavePosX = false;
		}
			
		if(isIn)
		{
			transform.Translate(Vector3.right * 1.2f);
			// Any overshoot is snapped to the hang x before the rise begins.
			if(transform.position.x > smallHang.transform.position.x)
			{
				transform.position = new Vector3(smallHang.transform.position.x, transform.position.y, transform.position.z);
				isIn = false;
				isUp = true;
			}
		}
		if(isUp)
		{
			upTimeCount += Time.deltaTime;
			if(upTimeCount >= 1)
			{
				transform.Translate(Vector3.up * 0.6f);
				if(transform.position.y >= targetY)
				{
					transform.position = new Vector3(transform.position.x, targetY, transform.position.z);
					isUp = false;
					PlayPlaintScale();
				}
			}
		}
		
		if(isLeaving)
		{
			leaveTimeCount += Time.deltaTime;
			if(leaveTimeCount >= 1.5f)
			{
				transform.Translate(Vector3.right * -1.6f);
				if(transform.position.x < -45)
				{
					transform.position = new Vector3(-45, transform.position.y, transform.position.z);
					isLeaving = false;
					Destroy(gameObject);
				}
			}
		}
		// Each pulse grows the scale from 1 to 1.3 by 0.003, about 100 fixed steps. After 10
		// pulses the count resets, so PlayPlaintScale can replay them.
		if(isPlaintScale)
		{
			curPlaintScale += 0.003f;
			if(curPlaintScale >= 1.3f)
			{
				curPlaintScale = 1;
				countPlaintScale ++;
				if(countPlaintScale >= 10)
				{
					isPlaintScale = false;
					countPlaintScale = 0;
				}
			}
			plaint.transform.localScale = new Vector3(curPlaintScale, curPlaintScale, 1);
		}
	}
	
	/// <summary>
	/// Does nothing if font is unset. It is called right after Instantiate, before Start runs, and
	/// Start does not set font, so font must already be assigned on the prefab.
	/// </summary>
	public void SetMission(int id)
	{
		if(font != null)
		{
			font.Text = text[id];
		}
	}
	
	public void FinishCondition()
	{
		isLeaving = true;
		isGouActive = true;
		gou.SetActiveRecursively(isGouActive);
		isPlaintActive = false;
	}
	
	public void FailCondition()
	{
		isLeaving = true;
	}
	
	public void PlayPlaintScale()
	{
		isPlaintScale = true;
	}
	
	/// <summary>
	/// GameMissionManager sets this on every frame, true or false, so the value here follows the
	/// banner's state.
	/// </summary>
	public void SetIn(bool In)
	{
		isIn = In;
	}
}
