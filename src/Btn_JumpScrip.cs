/*
 * A click handler whose OnClick body takes no action when called.
 */
using UnityEngine;

public class Btn_JumpScrip : MonoBehaviour {

	void OnClick () {

	}
}
