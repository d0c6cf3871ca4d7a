/*
 * Blinks its first child by flipping its alpha between 1 and 0. The interval is 1 second and drops
 * to 0.1 second while the RewardEvent object reports isGemMove.
 */
using UnityEngine;

public class RewardLight : MonoBehaviour 
{
	public bool isLight = false;

	private float timeCount = 0;
	private RewardEvent rewardEvent;
	private float changeTime = 1;

	void Start()
	{
		rewardEvent = GameObject.Find("RewardEvent").GetComponent<RewardEvent>();
	}

	void Update()
	{
		if(rewardEvent.isGemMove == true)
		{
			changeTime = 0.1f;
		}
		else
		{
			changeTime = 1;
		}
		// Time carries across each flip, and the counter restarts at zero whenever the state
		// changes.
		timeCount += Time.deltaTime;
		if(isLight == true)
		{
			transform.GetChild(0).renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
			if(timeCount >= changeTime)
			{
				isLight = false;
				timeCount = 0;
			}
		}
		else
		{
			transform.GetChild(0).renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
			if(timeCount >= changeTime)
			{
				isLight = true;
				timeCount = 0;
			}
		}
	}
}
