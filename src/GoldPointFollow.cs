/*
 * Each frame, keeps this object at its starting offset from the player, plus however far SF.X_p
 * has moved since Start; z stays fixed, and nothing moves while there is no player.
 */
using UnityEngine;

public class GoldPointFollow : MonoBehaviour
{
	public float xp;
	public SmoothFollow SF;
	// Use this for initialization
	private float MyXpos;
	private float MyYpos;
	
	void Start () {
		MyXpos = gameObject.transform.position.x;
		MyYpos = gameObject.transform.position.y;
		xp = SF.X_p;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (StaticInfo.Player != null)
		{
			this.transform.position = new Vector3(StaticInfo.Player.transform.position.x + MyXpos + (SF.X_p - xp) 
				, StaticInfo.Player.transform.position.y + MyYpos, transform.position.z);
		}
		
	}
} 
