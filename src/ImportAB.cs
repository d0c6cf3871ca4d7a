/*
 * Test button that builds a file URL to one asset bundle in a folder beside the Assets folder,
 * loads it through WWW and at once unloads it with Unload(false).
 */
using UnityEngine;
using System.Collections;

public class ImportAB : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void OnGUI()
    {
        if (GUI.Button(new Rect(5, 35, 100, 25), "Load GameObject"))
        {
            StartCoroutine(LoadGameObject());
        }
    }

    IEnumerator LoadGameObject()
    {
        string path = string.Format("file://{0}/../_AssetBunldes/{1}.assetBunldes", Application.dataPath, "SC01_52");
        WWW bundle = new WWW(path);
        yield return bundle;
        bundle.assetBundle.Unload(false);
    }
}
