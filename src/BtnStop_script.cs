using UnityEngine;

public class BtnStop_script : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnClick(){
		// Toggles between stopped and normal speed; any other timeScale value is set to zero.
		if(Time.timeScale == 0)
			Time.timeScale = 1;
		else 
			Time.timeScale = 0;
	}
}
