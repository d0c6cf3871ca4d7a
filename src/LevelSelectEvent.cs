/*
 * Logs its object's name on click, then, if a ScenesControler is assigned, branches on that name.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectEvent : MonoBehaviour {

	private const int SC1 = 1;
	private const int SC2 = 2;
	public ScenesControler Controler;
	
	public void OnClick () {
		Debug.Log(this.name);
		if(Controler == null)
			return ;
		switch(this.name){
			case "Level_1Script":
			break;
			case "Level_2Script":
			break;
			default:
			break;
		}
	}
}
