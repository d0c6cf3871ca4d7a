/*
 * Runs the startup logo sequence. Start loads config and profile and copies the level data into
 * SelectLevelInit. FixedUpdate then fills a progress bar after the first logo animation, plays the
 * second logo animation, and loads Cover shortly after it ends.
 */
using UnityEngine;

public class LogoInit : MonoBehaviour
{
	public UIProgressBar logo1PB;
	public GameObject logo2;
	public GameObject logoFennonix;
	private float time = 0;
	private TDGAAccount account;

	private bool isPlayAni = true;

	void Start()
	{
		logo2.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
		FileOperation.LoadConfig ();
		FileOperation.LoadProfile ();
		SelectLevelInit.levelLock = StaticInfo.Profile.LevelLock;
		SelectLevelInit.levelFirstReward = StaticInfo.Profile.levelFirstReward;
		SelectLevelInit.levelStar = StaticInfo.Profile.StarCount;
		Screen.sleepTimeout = -1;
		SelectMapInit.OpenMapLock ();
		SelectLevelInit.randShowReward = Random.Range (0, 8);

		//talkingdata
		if (Application.platform == RuntimePlatform.Android) {
			TalkingDataGA.OnStart( "YOUR_TALKINGDATA_APP_ID", string.Empty );
			account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
			account.SetAccountType( AccountType.REGISTERED );
		}
	}

	void FixedUpdate ()
	{
		if (!logoFennonix.animation.IsPlaying ("LogoFennonix")) {
						// At 0.035 per fixed step the bar needs 29 steps to reach 1; 28 steps give
						// only 0.98.
						logo1PB.Value += 0.035f;
						if (logo1PB.Value >= 1 && isPlayAni) {
								logo2.animation.Play ("Logologo2");
				
								isPlayAni = false;
						}
				}

		if (!isPlayAni && !logo2.animation.IsPlaying ("Logologo2")) {
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so this waits about 0.1
			// seconds of fixed steps.
			time += Time.deltaTime;
			if(time>=0.1f){
			isPlayAni = true;
						UISkip.curScene = (int)UISkip.UIScene.Cover;
						Application.LoadLevel ("Cover");
				}
		}
	}
}
