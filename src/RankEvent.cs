/*
 * Handles the button events of a rank screen. Start reuses the AudioControlUI object, or creates
 * it and keeps it across scene loads, and starts the BMG2 track. Each handler plays the Eff1
 * sound; the return and endless handlers swap the screen prefab held by LeavePrefabs. The Android
 * back key runs the same path as the return button.
 */
using UnityEngine;

public class RankEvent : MonoBehaviour {

    public RankInit init;
    private GameObject acObj;
    public AudioControlUI ac;

	void Start () {
        acObj = GameObject.Find("AudioControlUI");
        if (acObj == null)
        {
            // The object is created once and kept across scene loads, so later screens find it by
            // name rather than building another.
            acObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/AudioControlUI"));
            acObj.name = "AudioControlUI";
            acObj.transform.position = new Vector3(0f, 0f, -10f);
            DontDestroyOnLoad(acObj);
        }
        ac = acObj.GetComponent<AudioControlUI>();
        ac.Init("BMG2");
        ac.Play("BMG2");
    }
	
	void Update () {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            EZReturn();
        }
    }

    void EZReturn()
    {
        // Destroys the current screen before creating the garage screen. LeavePrefabs.curPrefabs
        // always points at the single live screen.
        LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(lp.curPrefabs);
        GameObject garage = (GameObject)GameObject.Instantiate(lp.carGaragePrefabs);
        garage.name = "CarGaragePrefabs";
        lp.curPrefabs = garage;
        lp.UIFixer(garage);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }

    void EZEveryDay()
    {
        // The static flag is cleared after the reward is given, so repeated clicks give nothing
        // until RankInit sets it again. The sound plays either way.
        if (RankInit.isClickEveryDay)
        {
            init.EveryDayReward(this);
            RankInit.isClickEveryDay = false;
        }
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }

    void EZInEndless()
    {
        // The mode is set before the map selection screen is created, so that screen sees the new
        // mode.
        CoverEvent.modelType = ModelType.SelectMapModel;
        LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(lp.curPrefabs);
        GameObject selectMap = (GameObject)GameObject.Instantiate(lp.selectMapPrefabs);
        selectMap.name = "SelectMapPrefabs";
        lp.curPrefabs = selectMap;
        lp.UIFixer(selectMap);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }

    void EZRewardTip()
    {
        init.DestroyRewardTip();
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }
}
