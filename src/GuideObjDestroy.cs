/*
 * Destroys its object after destroyTime seconds of scaled time and resets Time.timeScale to 1.
 */
using UnityEngine;

public class GuideObjDestroy : MonoBehaviour {
	
	public float destroyTime;
	private float curTime;

	void Start () {
	
	}
	
	void Update () {
		curTime += Time.deltaTime;
		if(curTime >= destroyTime){
			Time.timeScale = 1;
			Destroy(gameObject);
		}
	}
}
