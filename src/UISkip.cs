using UnityEngine;
using System;

/// <summary>
/// Global screen-navigation state shared by all menu screens.
/// </summary>
public class UISkip{
	
	public static int curScene;
	
	public static string lastScene = System.String.Empty;

	/// <summary>
	/// 界面分块
	/// </summary>
	public enum UIScene
	{
		SelectMap = 0,
		SelectLevel = 1,
		Shop = 2,
		RMB = 3,
		Cover = 4,
		Strengthen = 5,
		CarGarage = 6,
		Reward = 7,
		Ranking = 8,
		Loading = 9,
	}
}
