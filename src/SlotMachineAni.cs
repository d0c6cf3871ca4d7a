/*
 * One reel of a slot machine. Start spawns its gems in shuffled order. Once isBeginRoll is set,
 * FixedUpdate scrolls them down with wraparound, slows the reel, picks a target gem and snaps it
 * into place. The oneselfId and sma fields chain reels, so reel 2 stops after the reel it points
 * to and reel 3 after reel 2.
 */
using UnityEngine;

public class SlotMachineAni : MonoBehaviour 
{
	public bool isBeginRoll = false;
	public AnimationClip aniClip;
	public GameObject[] gems;
	public ChangeNameCollide detectionGem;
	private GameObject[] curGems;
	public GameObject[] moveGems;
	private bool isStop = false;
	private float speed = 12;
	public int isSureId;
	private bool isRoll = true;
	public int oneselfId;
	public bool oneselfStop = false;
	/// <summary>
	/// The reel that must stop before this one; it is read only when oneselfId is 2 or 3.
	/// </summary>
	public SlotMachineAni sma;

	private float wrapOverflow = 0;
	void Start()
	{
		// Shuffles gems by drawing a random index among the entries not yet drawn and moving that
		// entry to the end, so every gem lands in curGems exactly once in random order. The copies
		// are stacked 50 units apart above the reel, 10 further in z, and given the RewardGem
		// clip.
		moveGems = new GameObject[gems.Length];
		curGems = new GameObject[gems.Length];
		int leftValue = gems.Length;
		int index = 0;
		for(int i = 0; i < gems.Length; i++)
		{
			int randomValue = Random.Range(0, leftValue);
			curGems[index] = gems[randomValue];
			index ++;
			leftValue --;
			GameObject temp = gems[randomValue];
			for(int j = randomValue; j < gems.Length -1; j ++)
			{
				gems[j] = gems[j + 1];
			}
			gems[gems.Length - 1] = temp;
		}
		for(int i = 0; i < index; i ++)
		{
			moveGems[i] = (GameObject)Instantiate(curGems[i]);
			moveGems[i].name = curGems[i].name;
			moveGems[i].AddComponent<Animation>();
			moveGems[i].animation.AddClip(aniClip,"RewardGem");
			moveGems[i].transform.position = transform.position + new Vector3(0,i * 50,10);
			moveGems[i].transform.parent = transform;
		}
	}
	
	void FixedUpdate()
	{
		if(isBeginRoll == false)
		{
			return;
		}
		if(isRoll == true)
		{
			// Slows by 0.06 per fixed step, so from 12 it reaches 3 after about 150 steps; at that
			// point the target gem is chosen and the detection object is renamed after it.
			speed -= 0.06f;
			if(speed <= 3)
			{
				isSureId = Random.Range(0, gems.Length);
				detectionGem.ChangeMyName("Detection_" + moveGems[isSureId].name);
				isRoll = false;
			}
			for(int i = 0; i < gems.Length; i ++)
			{
				moveGems[i].transform.Translate(-Vector3.up * speed);	
				// Wraps a gem that passes -50 back to the top and keeps the overshoot. At y -53
				// the remainder is -3, because C# % keeps the sign, so the gem moves to 247.
				if(moveGems[i].transform.position.y <= -50)
				{
					wrapOverflow = moveGems[i].transform.position.y % 50;
					moveGems[i].transform.position = new Vector3(moveGems[i].transform.position.x,250 + wrapOverflow,moveGems[i].transform.position.z);
				}
			}
		}
		else
		{
			speed = 3;
			for(int i = 0; i < gems.Length; i ++)
			{
				moveGems[i].transform.Translate(-Vector3.up * speed);	
				if(moveGems[i].transform.position.y <= -50)
				{
					wrapOverflow = moveGems[i].transform.position.y % 50;
					moveGems[i].transform.position = new Vector3(moveGems[i].transform.position.x,250 + wrapOverflow,moveGems[i].transform.position.z);
				}
			}
			if(oneselfId == 1)
			{
				// The target stops when it is above the reel's y but within one step plus 0.5,
				// meaning the next step would pass it. It is then snapped to world y 129.5, and
				// the reel is reset for the next spin.
				if(moveGems[isSureId].transform.position.y < (transform.position.y + speed + 0.5f))
				{
					if(moveGems[isSureId].transform.position.y > transform.position.y)
					{
						moveGems[isSureId].transform.position = new Vector3(moveGems[isSureId].transform.position.x,
						                                                    129.5f,moveGems[isSureId].transform.position.z);
						speed = 12;
						isRoll = true;
						isBeginRoll = false;
						oneselfStop = true;
					}
				}
			}
			else if(oneselfId == 2)
			{
				// Waits for the previous reel to stop, then hands over by clearing that reel's
				// flag and raising its own.
				if(sma.oneselfStop == true)
				{
					if(moveGems[isSureId].transform.position.y < (transform.position.y + speed + 0.5f))
					{
						if(moveGems[isSureId].transform.position.y > transform.position.y)
						{
							moveGems[isSureId].transform.position = new Vector3(moveGems[isSureId].transform.position.x,
							                                                    129.5f,moveGems[isSureId].transform.position.z);
							speed = 12;
							isRoll = true;
							isBeginRoll = false;
							sma.oneselfStop = false;
							oneselfStop = true;
						}
					}
				}
			}
			else if(oneselfId == 3)
			{
				// The last reel clears the previous reel's flag but never sets its own.
				if(sma.oneselfStop == true)
				{
				if(moveGems[isSureId].transform.position.y < (transform.position.y + speed + 0.5f))
				{
					if(moveGems[isSureId].transform.position.y > transform.position.y)
					{
						moveGems[isSureId].transform.position = new Vector3(moveGems[isSureId].transform.position.x,
						                                                    129.5f,moveGems[isSureId].transform.position.z);
						speed = 12;
						isRoll = true;
						isBeginRoll = false;
						sma.oneselfStop = false;
					}
				}
				}
			}
		}
	}
}
