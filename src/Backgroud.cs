using UnityEngine;

public class Backgroud : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Player is null until assigned, so the background stays still until then.
		if(StaticInfo.Player == null)
			return;
		// Only x follows the player; y and z stay fixed to the background.
		this.transform.position = new Vector3(StaticInfo.Player.transform.position.x,this.transform.position.y,this.transform.position.z);
	}
}
