/*
 * Shows a loading screen while a scene loads in the background. Start reads the selected level
 * file, starts an async load of the scene chosen by the static loadType, and sets a tip text for
 * the selected level. Meanwhile FixedUpdate animates three dots and a spinning wheel.
 */
using UnityEngine;
using System.Collections;

public class LoadingInit : MonoBehaviour
{
	/// <summary>
	/// Other scenes set this before loading this one: 0 loads the selected level scene, 1 loads
	/// EndCount, 2 loads SelectLevel and 3 loads Cover. Start reads it once and then resets it to
	/// 0.
	/// </summary>
	public static int loadType = 0;
	public GameObject loadWheel;
	public SpriteText font;
	public GameObject loading;
	private GameObject dian1;
	private GameObject dian2;
	private GameObject dian3;
	private int loadCount;
	private AsyncOperation async;

	void Start ()
	{
		// On the channel entry path this scene runs the same startup as LogoInit, then forces the
		// Cover scene. It clears isChannel so later loads skip this block.
		if (StaticInfo.isChannel) {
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
								TalkingDataGA.OnStart ("YOUR_TALKINGDATA_APP_ID", string.Empty);
								TDGAAccount.SetAccount (TalkingDataGA.GetDeviceId ());
						}
			
						//jump to cover
						loadType = 3;
						UISkip.curScene = (int)UISkip.UIScene.Cover;
						StaticInfo.isChannel = false;
				}
		// Children 0 to 2 of the loading object must be the three dots that FixedUpdate toggles.
		dian1 = loading.transform.GetChild (0).gameObject;
		dian2 = loading.transform.GetChild (1).gameObject;
		dian3 = loading.transform.GetChild (2).gameObject;
		StartCoroutine (LoadFile ());
		if (loadType == 0) {
						// LoadFile has already read the level file before this load starts.
						async = Application.LoadLevelAsync (StaticInfo.SelectSC);
		} else if (loadType == 1) {
						async = Application.LoadLevelAsync ("EndCount");
		} else if (loadType == 2) {
						async = Application.LoadLevelAsync ("SelectLevel");
		} else if (loadType == 3) {
						async = Application.LoadLevelAsync ("Cover");
		}
		// Resetting here makes the next Loading entry default to the level scene unless a caller
		// sets loadType again. A value outside 0 to 3 starts no load and leaves async null.
		loadType = 0;
		// Levels without a case, including 0, 1 and 24 to 31, get an empty tip.
		switch (StaticInfo.SelectedLevelIndex) {
		case 97:
				font.Text = "点击屏幕进行跳跃，滑动手指向前加速";
				break;
		case 98:
				font.Text = "变身火箭可以立刻摆脱困境";
				break;
		case 2:
				font.Text = "Tip：使用氮气加速可以避免大部分的建筑倒塌";
				break;
		case 3:
				font.Text = "本关将穿越地震后城市，请留意建筑倒塌！";
				break;
		case 4:
				font.Text = "小心空中！有大量陨石雨坠落。";
				break;
		case 5:
				font.Text = "Tip：当车辆飞出斜坡瞬间，把握时机跳跃可以收集到更多金币";
				break;
		case 6:
				font.Text = "小心后面！气压变化产生了巨型龙卷风，千万别被追上！";
				break;
		case 7:
				font.Text = "Tip：金币可以提升汽车生命值、氮气回复速度 和 飞行距离！";
				break;
		case 8:
				font.Text = "小心！公路开始裂开，合理使用跳跃躲避地陷。";
				break;
		case 9:
				font.Text = "小心！发现外星人UFO在攻击城市。";
				break;
		case 10:
				font.Text = "使用火箭可以快速脱离困境，这是生存的捷径。";
				break;
		case 11:
				font.Text = "Tip：金币可以提升汽车生命值、氮气回复速度 和 飞行距离！";
				break;
		case 12:
				font.Text = "Tip：当车辆飞出斜坡瞬间，把握时机跳跃可以收集到更多金币";
				break;
		case 13:
				font.Text = "使用火箭可以快速脱离困境，这是生存的捷径。";
				break;
		case 14:
				font.Text = "地震越来越剧烈了，您需要当心倒塌。";
				break;
		case 15:
				font.Text = "变身火箭可以立刻摆脱困境";
				break;
		case 16:
				font.Text = "终于冲出城市，来到了美丽的海滩";
				break;
		case 17:
				font.Text = "地震终于影响到海滩了，小心路边的树木和船只倒塌。";
				break;
		case 18:
				font.Text = "当心！有不明物体从龙卷风里面飞过来了。";
				break;
		case 19:
				font.Text = "留意身后，有鲨鱼出没！";
				break;
		case 20:
				font.Text = "地震越来越剧烈了，您需要当心倒塌。";
				break;
		case 21:
				font.Text = "变身火箭可以立刻摆脱困境";
				break;
		case 22:
				font.Text = "小心！地面开始裂开，合理使用跳跃躲避地陷。";
				break;
		case 23:
				font.Text = "使用火箭可以快速脱离困境，这是生存的捷径。";
				break;
		case 32:
				font.Text = "恭喜您逃离海滩，来到了异国风情的沙漠之旅！";
				break;
		case 33:
				font.Text = "当心！有不明物体从龙卷风里面飞过来了。";
				break;
		case 34:
				font.Text = "小心！地面开始裂开，合理使用跳跃躲避地陷。";
				break;
		case 35:
				font.Text = "小心！沙尘暴形成了，赶快摆脱它！";
				break;
		default:
				font.Text = string.Empty;
				break;
		}
	}

	IEnumerator LoadFile ()
	{
		StaticInfo.CurrentLevel = FileOperation.LoadLevelFile (StaticInfo.SelectedLevelIndex);
		yield return 0;
	}
	

	/// <summary>
	/// Each fixed step advances loadCount, so the dots cycle through one, two and three. For
	/// example, loadCount 4 gives 4 % 3 = 1 and shows two dots. The wheel turns 3 degrees per fixed
	/// step.
	/// </summary>
	void FixedUpdate ()
	{
		if (loadCount % 3 == 0) {
						dian1.SetActiveRecursively (true);
						dian2.SetActiveRecursively (false);
						dian3.SetActiveRecursively (false);
				} else if (loadCount % 3 == 1) {
						dian1.SetActiveRecursively (true);
						dian2.SetActiveRecursively (true);
						dian3.SetActiveRecursively (false);
				} else if (loadCount % 3 == 2) {
						dian1.SetActiveRecursively (true);
						dian2.SetActiveRecursively (true);
						dian3.SetActiveRecursively (true);
				}
		loadCount++;
		loadWheel.transform.Rotate (0, 0, 3f);
	}
}
