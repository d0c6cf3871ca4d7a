/*
 * Animates three pairs of stat bars: max speed, acceleration and armor. On each FixedUpdate, the
 * first bar of a pair grows by 0.03 toward the target set by its Set method. Once the first bar
 * reaches its target, it is snapped to the target and the second bar grows by 0.2 per step. Every
 * step also slides the second bar sideways so that it starts where the first bar ends. To replay
 * the animation for another car, call ResetPBValue and then the three setters, which is the order
 * SelectPlayerFrame uses.
 */
using UnityEngine;

public class SelectItemAni : MonoBehaviour 
{
	public GameObject maxSpeed1Obj;
	public GameObject maxSpeed2Obj;
	public GameObject acceleration1Obj;
	public GameObject acceleration2Obj;
	public GameObject carArmor1Obj;
	public GameObject carArmor2Obj;
	
	private UIProgressBar MaxSpeed1PB;
	private UIProgressBar MaxSpeed2PB;
	private UIProgressBar Acceleration1PB;
	private UIProgressBar Acceleration2PB;
	private UIProgressBar CarArmor1PB;
	private UIProgressBar CarArmor2PB;
	
	private Vector3 ms2Pos;
	private float ms2X;
	private Vector3 at2Pos;
	private float at2X;
	private Vector3 ca2Pos;
	private float ca2X;
	
	private float maxMaxSpeed1Value;
	private float maxAcceleration1Value;
	private float maxCarArmor1Value;
	/// <summary>
	/// Half-width of a bar in local units, used to turn a fill fraction into an x offset.
	/// </summary>
	private float itemLoseW = 7.23906f;
	private float itemJustW = 7.23906f;
	
	void Start () 
	{
		MaxSpeed1PB = maxSpeed1Obj.GetComponent<UIProgressBar>();
		MaxSpeed2PB = maxSpeed2Obj.GetComponent<UIProgressBar>();
		Acceleration1PB = acceleration1Obj.GetComponent<UIProgressBar>();
		Acceleration2PB = acceleration2Obj.GetComponent<UIProgressBar>();
		CarArmor1PB = carArmor1Obj.GetComponent<UIProgressBar>();
		CarArmor2PB = carArmor2Obj.GetComponent<UIProgressBar>();
		// Captured once. Only the y and z values are reused when the second bars are moved.
		ms2Pos = maxSpeed2Obj.transform.localPosition;
		at2Pos = acceleration2Obj.transform.localPosition;
		ca2Pos = carArmor2Obj.transform.localPosition;
	}
	
	void FixedUpdate () 
	{
		// The first bar overshoots its target by less than 0.03 and is snapped back on the next
		// step.
		if (MaxSpeed1PB.Value < maxMaxSpeed1Value)
		{
			MaxSpeed1PB.Value += 0.03f;
		}
		else
		{
			MaxSpeed1PB.Value = maxMaxSpeed1Value;
			MaxSpeed2PB.Value += 0.2f;
		}
		if (Acceleration1PB.Value < maxAcceleration1Value)
		{
			Acceleration1PB.Value += 0.03f;
		}
		else
		{	
			Acceleration1PB.Value = maxAcceleration1Value;
			Acceleration2PB.Value += 0.2f;
		}
		if (CarArmor1PB.Value < maxCarArmor1Value)
		{
			CarArmor1PB.Value += 0.03f;
		}
		else
		{
			CarArmor1PB.Value = maxCarArmor1Value;
			CarArmor2PB.Value += 0.2f;
		}
		// Every branch below gives x = (2v − 1)·W − 0.3, where v is the target and W is the
		// half-width. Example: v = 20/60 − 0.01 ≈ 0.3233 gives ms2X ≈ 7.239·0.3533 ≈ 2.558, so x ≈
		// −2.858. v = 0.5 gives −0.3.
		float xOffset = 0.3f;
		if (maxMaxSpeed1Value == 0.5f)
		{
			maxSpeed2Obj.transform.localPosition = new Vector3(-xOffset, ms2Pos.y, ms2Pos.z);
		}
		else if (maxMaxSpeed1Value < 0.5f)
		{
			ms2X = itemLoseW - maxMaxSpeed1Value * 2f * itemLoseW;
			maxSpeed2Obj.transform.localPosition = new Vector3(-ms2X-xOffset, ms2Pos.y, ms2Pos.z);
		}
		else
		{
			ms2X = maxMaxSpeed1Value * 2f * itemJustW - itemJustW;
			maxSpeed2Obj.transform.localPosition = new Vector3(ms2X-xOffset, ms2Pos.y, ms2Pos.z);
		}
		if (maxAcceleration1Value == 0.5f)
		{
			acceleration2Obj.transform.localPosition = new Vector3(-xOffset, at2Pos.y, at2Pos.z);
		}
		else if (maxAcceleration1Value < 0.5f)
		{
			at2X = itemLoseW - maxAcceleration1Value * 2f * itemLoseW;
			acceleration2Obj.transform.localPosition = new Vector3(-at2X-xOffset, at2Pos.y, at2Pos.z);
		}
		else
		{
			at2X = maxAcceleration1Value * 2f * itemJustW - itemJustW;
			acceleration2Obj.transform.localPosition = new Vector3(at2X-xOffset, at2Pos.y, at2Pos.z);
		}
		if (maxCarArmor1Value == 0.5f)
		{
			carArmor2Obj.transform.localPosition = new Vector3(-xOffset, ca2Pos.y, ca2Pos.z);
		}
		else if (maxCarArmor1Value < 0.5f)
		{
			ca2X = itemLoseW - maxCarArmor1Value * 2f * itemLoseW;
			carArmor2Obj.transform.localPosition = new Vector3(-ca2X-xOffset, ca2Pos.y, ca2Pos.z);
		}
		else
		{
			ca2X = maxCarArmor1Value * 2f * itemJustW - itemJustW;
			carArmor2Obj.transform.localPosition = new Vector3(ca2X-xOffset, ca2Pos.y, ca2Pos.z);
		}		
	}
	
	public void ResetPBValue()
	{
		MaxSpeed1PB.Value = 0f;
		Acceleration1PB.Value = 0f;
		CarArmor1PB.Value = 0f;
		MaxSpeed2PB.Value = 0f;
		Acceleration2PB.Value = 0f;
		CarArmor2PB.Value = 0f;
	}
	
	public void SetMaxSpeed1Value(float cur, float max)
	{
		// Fill target as a fraction, lowered by 0.01. For example, 20/60 gives about 0.3233 and
		// 10/10 gives 0.99.
		maxMaxSpeed1Value = cur/max-0.01f;
	}
	
	public void SetAcceleration1Value(float cur, float max)
	{
		maxAcceleration1Value = cur/max-0.01f;
	}
	
	public void SetCarArmor1Value(float cur, float max)
	{
		maxCarArmor1Value = cur/max-0.01f;
	}
}
