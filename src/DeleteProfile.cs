using UnityEngine;

public class DeleteProfile : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnGUI()
    {
        if (GUI.Button(new Rect(3, 3, 100, 35), "DeleteProfile"))
        {
            // Immediately overwrites the save file with a fresh profile, replacing all progress.
            StaticInfo.Profile = new PlayerProfile();
            FileOperation.SaveProfile();
        }
    }
}
