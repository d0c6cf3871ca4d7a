/*
 * Keeps the camera 6 units left of the player on x each frame, leaving y and z alone, and can
 * spawn a UFO attached to the camera with a Thunder distance and its sounds.
 */
using UnityEngine;

/*相机处理
    *所有场景可用
    
    */

public class FollowCarmera_x : MonoBehaviour
{
    GameObject player;

    void Update()
    {
		if (StaticInfo.Player!= null) 
		{
			player=StaticInfo.Player;
			transform.position = new Vector3(player.transform.position.x-6, transform.position.y, transform.position.z);
		}
		}
		public GameObject ufopre;
		private GameObject ufo;
		private GameObject ufothunderpre;
		private GameObject ufothunder;
		private bool ufoattack = true;
		public void UFO_Attack(float d)
		{
			// Only one UFO exists at a time; further calls do nothing while it is alive.
			if(ufo==null)
			{
				ufo = (GameObject)Instantiate(ufopre);
				ufo.transform.parent = transform;
				ufo.transform.localPosition = new Vector3(0,0,0);
				ufo.transform.localRotation = Quaternion.identity;
				ufo.animation.Play("ACT_Item_UFO");
				ufo.GetComponent<Thunder>().distance=d;
				
				if(StaticInfo.ScenesMusic!=null)
				{
					StaticInfo.ScenesMusic.Play("SE_Gaming_ET");
					StaticInfo.ScenesMusic.Play("SE_UFO_Attack");
				}
			}
		}
	}
