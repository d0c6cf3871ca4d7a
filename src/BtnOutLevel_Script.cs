using UnityEngine;

public class BtnOutLevel_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Application.Quit is ignored in the editor and ends the app on device.
	/// </summary>
	void OnClick(){
		Application.Quit();
	}
}
