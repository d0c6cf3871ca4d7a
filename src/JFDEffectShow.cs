/*
 * Plays a two-stage animated overlay sequence and then calls a reward tip. CreateJFDBG1, triggered
 * by the O key, instantiates the first prefab near parent, keeps references to its four children
 * and hides the three text children. Each frame, Update walks the isOrder flags in turn: when the
 * frame animation ends, the first text appears, and each text's JFDFont1 clip must finish before
 * that text switches to JFDFont2 and the next one appears. Two seconds after the last text, or on
 * a click on the overlay's UIButton, EZClick swaps the first overlay for the second, and at the
 * end of the second it calls rewardEvent.init.GuideRewardTip and removes the overlay.
 */
using UnityEngine;

public class JFDEffectShow : MonoBehaviour {

    public GameObject parent;

    public GameObject JFDBG1;
    public GameObject JFDBG2;
    /// <summary>
    /// The live overlay instance; both Create methods do nothing unless this is null, so only one
    /// overlay exists at a time.
    /// </summary>
    GameObject curJFDBG;
    GameObject curJFDPhoto;

    GameObject curFont1;
    GameObject curFont2;
    GameObject curFont3;

    /// <summary>
    /// isOrder1 to isOrder4 mark the current step of the text sequence; isOrder1 starts true so the
    /// first overlay begins by waiting on the frame animation.
    /// </summary>
    public RewardEvent rewardEvent;

    bool isOrder1 = true;
    bool isOrder2;
    bool isOrder3;
    bool isOrder4;

    /// <summary>
    /// Select which stage Update drives and which branch EZClick takes.
    /// </summary>
    bool isJFD1Logic;
    bool isJFD2Logic;

    /// <summary>
    /// Seconds counted after the third text's intro finishes; EZClick resets it when moving to the
    /// second stage.
    /// </summary>
    float curTime = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Has no effect while an overlay exists, because CreateJFDBG1 checks curJFDBG first.
        if (Input.GetKeyDown(KeyCode.O))
        {
            CreateJFDBG1();
        }

        if (isJFD1Logic)
        {
            // Step 1: wait for child 0's JFDFrame clip to stop, then reveal the first text.
            if (isOrder1 && !curJFDPhoto.animation.IsPlaying("JFDFrame"))
            {
                isOrder1 = false;
                isOrder2 = true;
                curFont1.SetActiveRecursively(true);
            }
            if (isOrder2 && !curFont1.animation.IsPlaying("JFDFont1"))
            {
                isOrder2 = false;
                isOrder3 = true;
                curFont1.animation.Play("JFDFont2");
                curFont2.SetActiveRecursively(true);
            }
            if (isOrder3 && !curFont2.animation.IsPlaying("JFDFont1"))
            {
                isOrder3 = false;
                isOrder4 = true;
                curFont2.animation.Play("JFDFont2");
                curFont3.SetActiveRecursively(true);
            }
            // Last step: once 2 seconds have built up here, about 120 frames at 60 fps, EZClick
            // advances the sequence.
            if (isOrder4 && !curFont3.animation.IsPlaying("JFDFont1"))
            {
                curFont3.animation.Play("JFDFont2");
                curTime += Time.deltaTime;
                if (curTime >= 2)
                {
                    EZClick(); 
                }
            }
        }
        else if (isJFD2Logic)
        {
            // The second stage runs the same four steps on the overlay made from JFDBG2.
            if (isOrder1 && !curJFDPhoto.animation.IsPlaying("JFDFrame"))
            {
                isOrder1 = false;
                isOrder2 = true;
                curFont1.SetActiveRecursively(true);
            }
            if (isOrder2 && !curFont1.animation.IsPlaying("JFDFont1"))
            {
                isOrder2 = false;
                isOrder3 = true;
                curFont1.animation.Play("JFDFont2");
                curFont2.SetActiveRecursively(true);
            }
            if (isOrder3 && !curFont2.animation.IsPlaying("JFDFont1"))
            {
                isOrder3 = false;
                isOrder4 = true;
                curFont2.animation.Play("JFDFont2");
                curFont3.SetActiveRecursively(true);
            }
            if (isOrder4 && !curFont3.animation.IsPlaying("JFDFont1"))
            {
                curFont3.animation.Play("JFDFont2");
                curTime += Time.deltaTime;
                if (curTime >= 2)
                {
                    EZClick();
                }
            }
        }
	}
    /// <summary>
    /// Expects the prefab's child 0 to be the animated frame and children 1 to 3 the texts, which
    /// stay hidden until Update reveals them one by one. The button calls EZClick, so a click skips
    /// the rest of the stage.
    /// </summary>
    public void CreateJFDBG1()
    {
        if (curJFDBG == null)
        {
            curJFDBG = (GameObject)Instantiate(JFDBG1);
            curJFDBG.transform.position = parent.transform.position + new Vector3(0, 0, -25f);
            UIButton uiBtn = curJFDBG.GetComponent<UIButton>();
            uiBtn.scriptWithMethodToInvoke = this;
            uiBtn.methodToInvoke = "EZClick";
            curJFDPhoto = curJFDBG.transform.GetChild(0).gameObject;
            curFont1 = curJFDBG.transform.GetChild(1).gameObject;
            curFont1.SetActiveRecursively(false);
            curFont2 = curJFDBG.transform.GetChild(2).gameObject;
            curFont2.SetActiveRecursively(false);
            curFont3 = curJFDBG.transform.GetChild(3).gameObject;
            curFont3.SetActiveRecursively(false);
            isJFD1Logic = true;
        }
    }
    /// <summary>
    /// Builds the second overlay in the same way from JFDBG2; EZClick sets the stage flags after
    /// this returns.
    /// </summary>
    public void CreateJFDBG2()
    {
        if (curJFDBG == null)
        {
            curJFDBG = (GameObject)Instantiate(JFDBG2);
            curJFDBG.transform.position = parent.transform.position + new Vector3(0, 0, -25f);
            UIButton uiBtn = curJFDBG.GetComponent<UIButton>();
            uiBtn.scriptWithMethodToInvoke = this;
            uiBtn.methodToInvoke = "EZClick";
            curJFDPhoto = curJFDBG.transform.GetChild(0).gameObject;
            curFont1 = curJFDBG.transform.GetChild(1).gameObject;
            curFont1.SetActiveRecursively(false);
            curFont2 = curJFDBG.transform.GetChild(2).gameObject;
            curFont2.SetActiveRecursively(false);
            curFont3 = curJFDBG.transform.GetChild(3).gameObject;
            curFont3.SetActiveRecursively(false);
            isJFD1Logic = true;
        }
    }
    /// <summary>
    /// Nulling the reference lets a Create method build a new overlay later.
    /// </summary>
    public void DestoryJFDBG()
    {
        if (curJFDBG != null)
        {
            Destroy(curJFDBG);
            curJFDBG = null;
        }
    }
    void EZClick()
    {
        if (isJFD1Logic)//JFD1现在在播放，播完变JFD2
        {
            // Destroying comes first because CreateJFDBG2 does nothing while curJFDBG still holds
            // the old overlay.
            DestoryJFDBG();
            CreateJFDBG2();
            curTime = 0;
            isOrder1 = true;
            isOrder2 = false;
            isOrder3 = false;
            isOrder4 = false;
            isJFD1Logic = false;
            isJFD2Logic = true;
        }
        else if (isJFD2Logic)//JFD2现在在播放，播完消失
        {
            // The guide reward tip is requested before the overlay is removed and both stage flags
            // end false, which stops Update's sequence.
            rewardEvent.init.GuideRewardTip();
            DestoryJFDBG();
            isJFD2Logic = false;
        }
    }
}
