using UnityEngine;

/// <summary>
/// Counters for analytics. The pop-up counters are also saved in PlayerPrefs under keys with the
/// same names.
/// </summary>
public class StaticTalkingData{

	//签到领取次数
	public static int EverydayRewardCount = 0;

	//操作键次数(走马灯)
	public static int[] FlyBtnClickCounts = new int[49];
	public static int[] RocketBtnClickCounts = new int[49];

	//商品广告点击次数
	public static int PropellingShowCount = 0;
	public static int PropellingClickCount = 0;
	
	//挑战提示次数
	public static int ChallengeShowCount = 0;
	public static int ChallengeClickCount = 0;

	//改造按钮点击次数
	public static int Strengthen1Count = 0;
	public static int Strengthen2Count = 0;
	public static int Strengthen3Count = 0;
	public static int Strengthen4Count = 0;

	//游戏失败次数
	public static int GameLostCount = 0;

	//游戏获取星级数
	public static int GameOneStarCount = 0;
	public static int GameTwoStarCount = 0;
	public static int GameThreeStarCount = 0;


	//刷新无尽模式最高分
	public static int EndlessNewRecordCount = 0;




}
