using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Logs Start, Start Test, EndStart at once, then end Test two seconds later, since only
		// the coroutine waits.
		Debug.Log("Start");
		StartCoroutine(test());
		Debug.Log("EndStart");
	}
	
	// Update is called once per frame
	void Update () {
	

	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so a zero timeScale delays the last log.
	/// </summary>
	private IEnumerator test(){
		Debug.Log("Start Test");
		yield return new WaitForSeconds(2);
		Debug.Log("end Test");
	}
}
