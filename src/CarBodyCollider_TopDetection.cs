using UnityEngine;

// On the car's top collider: turnOn is set when the top touches something; CarControl reads and clears it.
public class CarBodyCollider_TopDetection : MonoBehaviour {
	
	public bool turnOn;
	
	void OnTriggerEnter(Collider other){
		turnOn = true;
	}
}
