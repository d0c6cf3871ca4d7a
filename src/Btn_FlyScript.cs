/*
 * Forwards a click to the player's CarControl by calling Btn_Fly.
 */
using UnityEngine;

public class Btn_FlyScript : MonoBehaviour {

	void OnClick () {
		StaticInfo.Player.GetComponent<CarControl>().Btn_Fly();
	}
}
