/*
 * Shows a guide finger on the end screen. Each frame, once init.IsShowFinger() allows it, the
 * finger is spawned for a won map 0, level 2, and while it exists after a win, EndEvent's buttons
 * stay disabled.
 */
using UnityEngine;

public class EndGuide : MonoBehaviour {
	public EndEvent eEvent;
	public EndInit init;
	public GameObject finger;
	private GameObject curFinger;
	
	void Start () {
		if(StaticInfo.Profile != null && StaticInfo.Profile.isGuideBuyJump) {
		}
	}
	
	void Update () {
		if(curFinger != null && init.isWin) {
			eEvent.isBtnEffective = false;
		}
		if(init.IsShowFinger() && curFinger == null) {
			CreateFinger();
		}
	}
	
	public void CreateFinger() {
		int mapType = SelectMapInit.mapTypeId;
		int levelId = SelectLevelInit.levelId;
		if(mapType == 0 && levelId == 2 && init.isWin) {
			curFinger = (GameObject)Instantiate(finger);
			curFinger.transform.position = new Vector3(-8, 3.5f, -22.5f);
		}
	}
	
	public GameObject GetCurFinger() {
		return curFinger;
	}
}
