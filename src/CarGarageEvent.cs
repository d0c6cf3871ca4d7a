/*
 * Runs the garage menu screen. On start it plays a scale animation on one randomly chosen floating
 * icon, reuses or creates a persistent audio controller and starts the "BMG2" music, shows a guide
 * arrow in guide-reward mode, and tints the font objects. Each button handler swaps the screen
 * held by the shared LeavePrefabs object: it destroys the current prefab, instantiates the new
 * one, stores it as current, runs UIFixer on it and plays the "Eff1" click sound. An exit
 * confirmation dialog wires its buttons back to this component by method name.
 */
using UnityEngine;
using System.Collections;

public class CarGarageEvent : MonoBehaviour
{
    //指引箭头
	public GameObject guideTip;

    //音频管理者对象程序
	private GameObject acObj;
    //音频管理对象程序
	public AudioControlUI ac;

    //字体摔飞动画对象
	public GameObject[] fonts;
    //玩家身边漂浮图片动画程序
	public GameObject[] sacleBtn;

    //随机漂浮图标ID
	private int randSacleID;

    //字体动画翻转标记
    private bool fontAniReverse;
    /// <summary>
    /// Starts at -1 so the first step of FontAni moves to index 0.
    /// </summary>
    private int fontID = -1;
    //字体摔飞高度时间
    private float countDownTime = 1.5f;

    //退出游戏
    public GameObject exitGame;
    //当前退出游戏框
    private GameObject curExitGame;
    
    private void Start()
    {
        // Random.Range with int bounds excludes the upper bound, so the index is always valid for
        // a non-empty sacleBtn array.
        randSacleID = Random.Range(0, sacleBtn.Length);
        sacleBtn[randSacleID].animation.Play("FrameScale");

		// Looking the object up first means returning to this scene reuses the controller kept
		// alive by DontDestroyOnLoad instead of creating a second one.
		acObj=GameObject.Find("AudioControlUI");
		if(acObj==null)
		{
			acObj=(GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name="AudioControlUI";
			
			acObj.transform.position=new Vector3(0,0,-10);
			DontDestroyOnLoad(acObj);
		}
		ac=acObj.GetComponent<AudioControlUI>();
		ac.Init("BMG2");
		ac.Play("BMG2");
        
        
		// In guide-reward mode an arrow is spawned with its child turned the same way and placed
		// 0.2 higher and 1 unit closer on z than the arrow.
		if(StaticInfo.isGuideReward)
		{
			GameObject tip=(GameObject)Instantiate(guideTip);
			tip.transform.localEulerAngles=new Vector3(0,180,0);
			tip.transform.position=new Vector3(5,1,-5);
						
			GameObject tipChild=tip.transform.GetChild(0).gameObject;
			tipChild.transform.localEulerAngles=new Vector3(0,180,0);
			tipChild.transform.position=new Vector3(tip.transform.position.x,tip.transform.position.y+0.2f,tip.transform.position.z-1);
		}

        foreach (GameObject f in fonts)
        {
            // Dark red starting tint for every font object.
            f.renderer.material.color = new Color(0.3f, 0, 0, 1);
        }
    }
	
	private void Update()
	{
        // The Escape key is the Android back button, which leads back to the cover screen.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))//当是安卓平台时
        {
            EZExit();
        }
	}
	
	private void EZStrengthen()
	{
		// While the guide-reward flag is set this navigation is blocked; EZExit and EZReward have
		// no such check, so they stay reachable during the guide.
		if(StaticInfo.isGuideReward)
		{
			return;
		}
		UISkip.lastScene="CarGarage";
		// Requires an object named "LeavePrefabs" in the scene; if none exists the GetComponent
		// call throws.
		LeavePrefabs lp=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		
		GameObject obj=(GameObject)Instantiate(lp.strengthenPrefabs);
		obj.name="StrengthenPrefabs";
		lp.curPrefabs=obj;
		
		lp.UIFixer(obj);
		
		// GetAudioClip yields an index into ac.clips, which is then played once on the "Eff1"
		// source.
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZShop()
	{
		if(StaticInfo.isGuideReward)
		{
			return;
		}
		UISkip.lastScene="CarGarage";
		LeavePrefabs lp=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		
		GameObject obj=(GameObject)Instantiate(lp.shopPrefabs);
		obj.name="ShopPrefabs";
		lp.curPrefabs=obj;
		
		lp.UIFixer(obj);
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZExit()
	{
		LeavePrefabs lp=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		
		GameObject obj=(GameObject)Instantiate(lp.coverPrefabs);
		obj.name="CoverPrefabs";
		lp.curPrefabs=obj;
		
		lp.UIFixer(obj);
		
		ac.StopAll();
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZReward()
	{
		LeavePrefabs lp=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		
		GameObject obj=(GameObject)Instantiate(lp.rewardPrefabs);
		obj.name="RewardPrefabs";
		lp.curPrefabs=obj;
		
		lp.UIFixer(obj);
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZSelectPlayer()
	{
		if(StaticInfo.isGuideReward)
		{
			return;
		}
		UISkip.lastScene="CarGarage";
		LeavePrefabs lp=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		
		GameObject obj=(GameObject)Instantiate(lp.selectPlayerPrefabs);
		obj.name="SelectPlayerPrefabs";
		lp.curPrefabs=obj;
		
		lp.UIFixer(obj);
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZRMB()
	{
		if(StaticInfo.isGuideReward)
		{
			return;
		}
		UISkip.lastScene="CarGarage";
		LeavePrefabs lp=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		
		GameObject obj=(GameObject)Instantiate(lp.RMBPrefabs);
		obj.name="RMBPrefabs";
		lp.curPrefabs=obj;
		
		lp.UIFixer(obj);
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

    private void EZRanking()
    {
        if (StaticInfo.isGuideReward)
        {
            return;
        }
        UISkip.lastScene = "CarGarage";
        LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(lp.curPrefabs);

        GameObject obj = (GameObject)Instantiate(lp.rankingPrefabs);
        obj.name = "RankingPrefabs";
        lp.curPrefabs = obj;

        lp.UIFixer(obj);

        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }
	
    //文本点动画播放字体动画
    private void FontAni()
    {
        // Steps through fonts every 1.5 seconds, bouncing between the ends: with 3 fonts it plays
        // 0, 1, 2, 1, 0, 1, 2 and so on.
        countDownTime += Time.deltaTime;
        if (countDownTime >= 1.5f)
        {
            countDownTime = 0;
            if (!fontAniReverse)
            {
                if (fontID >= fonts.Length - 1)
                {
                    fontID = fonts.Length - 1;
                    fontAniReverse = true;
                    // At an end the direction flips without playing anything, and resetting to 1.5
                    // makes the next call step back at once.
                    countDownTime = 1.5f;
                    return;
                }
                fontID++;
            }
            else
            {
                if (fontID <= 0)
                {
                    fontID = 0;
                    fontAniReverse = false;
                    countDownTime = 1.5f;
                    return;
                }
                fontID--;
            }

            if (fontID >= 0 && fontID < fonts.Length)
            {
                fonts[fontID].animation.Play("FontEffect");
            }
            countDownTime = 0;
        }
    }
    private IEnumerator IEFontAni()
    {
        foreach (GameObject f in fonts)
        {
            // Waits 0.75 seconds before each font, so the last of n fonts starts after n times
            // 0.75 seconds.
            yield return new WaitForSeconds(0.75f);
            f.animation.Play("FontEffect");
        }
    }

    //创建退出游戏确认拖框
    public void CreateExitGame()
    {
        // Only one dialog exists at a time; repeated calls do nothing while it is open.
        if (curExitGame == null)
        {
            curExitGame = (GameObject)Instantiate(exitGame);
            curExitGame.transform.position = new Vector3(0, 0, -5);

            UIButton ezYes = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
            ezYes.scriptWithMethodToInvoke = this;
            // The button calls the method by this name, so renaming EZExitYes or EZExitNo breaks
            // the button.
            ezYes.methodToInvoke = "EZExitYes";

            UIButton ezNo = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
            ezNo.scriptWithMethodToInvoke = this;
            ezNo.methodToInvoke = "EZExitNo";
        }
    }
    //销毁退出游戏确认拖框
    public void DestroyExitGame()
    {
        if (curExitGame != null)
        {
            Destroy(curExitGame);
            curExitGame = null;
        }
    }

    //退出游戏按钮行为
    public void EZExitYes()
    {
        UISkip.curScene = (int)UISkip.UIScene.Cover;
        Application.LoadLevel("Cover");
        // Removes the persistent audio object so it is not carried into the cover scene.
        Destroy(acObj);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }
    public void EZExitNo()
    {
        DestroyExitGame();
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }
}
