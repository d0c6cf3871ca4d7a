/*
 * Shows the level's headline mission banner. Start picks its caption from the game mode, map and
 * level, and FixedUpdate then runs the banner through its phases. It slides right with growing
 * speed until it reaches its parent's x. It then pulses its Plaint child and, after 2.5 seconds,
 * shrinks and moves to bigHang. GameMissionManager reads IsIn and IsUp to learn when the banner
 * has settled.
 */
using UnityEngine;

public class GameBigMission : MonoBehaviour 
{
	GameObject plaint;
	SpriteText font;
	float curPlaintScale = 1;
	bool isPlaintScale = false;
	int countPlaintScale = 0;
	Vector3 hangOffset;
	/// <summary>
	/// Distance moved per fixed step while sliding in; it grows by 0.03 each step, so the steps
	/// move 0.3, 0.33, 0.36 and so on.
	/// </summary>
	float inSpeed = 0.3f;
	float upElapsedTime;
	bool isUp = false;
	bool isIn = true;
	/// <summary>
	/// Starts at 1.5 and drops 0.2 per step during the move to bigHang: 1.5, 1.3, 1.1, then 0.9,
	/// which is clamped to 1.
	/// </summary>
	float scale = 1.5f;
	public GameObject bigHang;
	 
	void Start () 
	{
		// This offset puts the banner left of the UI object; FixedUpdate slides it right until it
		// lines up with its parent.
		transform.position = GameObject.Find("UI").transform.position + new Vector3(-45, -3, 0);
		plaint = transform.FindChild("Plaint").gameObject;
		font = transform.FindChild("Font").GetComponent<SpriteText>();
		// Endless mode always gets the same caption. In level mode the map and level pick a fixed
		// caption, and any other pair goes to ShowLevelMission, whose body is empty, so font keeps
		// its existing text.
		if(CoverEvent.modelType == ModelType.SelectMapModel)
		{
			font.Text = "无尽模式";
		}
		else
		{
			if(SelectMapInit.mapTypeId == 0)
			{
				if(SelectLevelInit.levelId == 0)
				{
					font.Text = "到达终点";
				}
				else if(SelectLevelInit.levelId == 1)
				{
					font.Text = "躲避建筑塌陷";
				}
				else if(SelectLevelInit.levelId == 2)
				{
					font.Text = "小心陨石";
				}
				else if(SelectLevelInit.levelId == 4)
				{
					font.Text = "摆脱龙卷风";
				}
				else if(SelectLevelInit.levelId == 6)
				{
					font.Text = "小心地陷";
				}
				else if(SelectLevelInit.levelId == 7)
				{
					font.Text = "小心UFO";
				}
				else
				{
					ShowLevelMission();
				}
			}
			else if(SelectMapInit.mapTypeId == 1)
			{
				if(SelectLevelInit.levelId == 2)
				{
					font.Text = "小心冲浪板";
				}
				else if(SelectLevelInit.levelId == 3)
				{
					font.Text = "摆脱鲨鱼";
				}
				else if(SelectLevelInit.levelId == 4)
				{
					font.Text = "躲避建筑塌陷";
				}
				else if(SelectLevelInit.levelId == 6)
				{
					font.Text = "小心地陷";
				}
				else
				{
					ShowLevelMission();
				}
			}
			else if(SelectMapInit.mapTypeId == 2)
			{
				if(SelectLevelInit.levelId == 1)
				{
					font.Text = "小心棺材";
				}
				else if(SelectLevelInit.levelId == 2)
				{
					font.Text = "小心地陷";
				}
				else if(SelectLevelInit.levelId == 3)
				{
					font.Text = "摆脱沙尘暴";
				}
				else
				{
					ShowLevelMission();
				}
			}
		}
	}
	
	public void ShowLevelMission()
	{
	}
	
	void FixedUpdate()
	{
		if(isPlaintScale)
		{
			// Each pulse grows the scale from 1 to 1.3 by 0.003, about 100 fixed steps, then snaps
			// back to 1. The up phase sets isPlaintScale again on every step, so pulsing goes on
			// for as long as isUp holds.
			curPlaintScale += 0.003f;
			if(curPlaintScale >= 1.3f)
			{
				curPlaintScale = 1;
				countPlaintScale ++;
				if(countPlaintScale >= 10)
				{
					isPlaintScale = false;
				}
			}
			plaint.transform.localScale = new Vector3(curPlaintScale, curPlaintScale, 1);
		}
		if(isIn)
		{
			transform.Translate(Vector3.right * inSpeed);
			inSpeed += 0.03f;
			if(transform.position.x >= transform.parent.position.x)
			{
				transform.position = new Vector3(transform.parent.position.x, transform.position.y, transform.position.z);
				isIn = false;
				isUp = true;
				// The offset is taken only once, so the later move toward bigHang follows a fixed
				// direction.
				hangOffset = transform.position - bigHang.transform.position;
			}
		}
		if(isUp)
		{
			upElapsedTime += Time.deltaTime;
			isPlaintScale = true;
			if(upElapsedTime >= 2.5f)
			{
				scale -= 0.2f;
				if(scale <= 1)
				{
					scale = 1;
				}
				transform.localScale = new Vector3(scale, scale, 1);
				// Moves 3 units per step back along the stored offset, toward bigHang. While
				// bigHang stays still, the 5-unit snap radius is wider than one step, so the
				// banner lands on it and cannot step past it.
				transform.Translate(hangOffset.normalized * -3);
				if(Vector3.Distance(transform.position, bigHang.transform.position) < 5)
				{
					transform.position = bigHang.transform.position;
					isUp = false;				
				}
			}
		}
	}
	
	/// <summary>
	/// When both IsIn and IsUp return false, the banner has reached bigHang.
	/// </summary>
	public bool IsIn()
	{
		return isIn;
	}
	
	public bool IsUp()
	{
		return isUp;
	}
}
