/*
 * Spawns a copy of the DianQiupre prefab ahead of the player on x. Thunders uses distance at z 0,
 * Thunders_Left uses 30 at z -5, and Thunders_right uses 20 at z 6.
 */
using UnityEngine;


public class Thunder : MonoBehaviour {
	
	public GameObject DianQiupre;
	
	/// <summary>
	/// Holds only the most recent spawn.
	/// </summary>
	private GameObject DanqiuColone;
	public float distance = 20f;
	public void Thunders()
	{
	
		DanqiuColone = (GameObject)Instantiate(DianQiupre);
	
		DanqiuColone.transform.position = new Vector3(StaticInfo.Player.transform.position.x+distance,0,0);
		
	
		}
	public void Thunders_Left()
	{
	                        DanqiuColone = (GameObject)Instantiate(DianQiupre);
		
								DanqiuColone.transform.position = new Vector3(StaticInfo.Player.transform.position.x+30,0,-5);
	}

    public void Thunders_right()
    {
        DanqiuColone = (GameObject)Instantiate(DianQiupre);
     
        DanqiuColone.transform.position = new Vector3(StaticInfo.Player.transform.position.x + 20, 0, 6);
	}
}
