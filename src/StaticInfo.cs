/*
 * Holds game-wide state as static members shared by every script: the player object, HP, the
 * selected level, per-run currency and mission counters, guide flags and the saved profile. Clear
 * zeroes the per-run counters between runs. GetCurrentStar scores the finished run and merges its
 * mission results into Profile before saving. Profile must be set before GetCurrentStar is called,
 * because that method dereferences it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
public static class StaticInfo {
   public static GameObject Player{get;set;}
   public static LevelModel CurrentLevel {get;set;}
   public static int HP{get;set;}
   public static int MaxHP{get;set;}
   public static int SelectedLevelIndex{get;set;}
   public static Dictionary<int,string> LevelList{get;set;}
   public static int [,] GameTypeList{set;get;}
   public const int Infinite = 3;
   public const int LiveTime = 2;
   public const int TimeToEnd = 0;
   public const int GoToEnd = 1;
   public const int InfiniteBird = 4;
   //currency
   public static int CurrentCoins{get;set;}
   public static int CurrentRed{get;set;}
   public static int CurrentBlue{get;set;}
   public static int CurrentPurple{get;set;}
   public static int CurrentBlack{get;set;}
   public static int CurrentGreen{get;set;}
   public static int CurrentYellow{get;set;}
   public static bool isChannel = true;
   //mission
   public static int MissionCoins{get;set;}
   public static int MissionBigCoins{set;get;}
   public static int MissionFly{set;get;}
   public static int MissionRush{set;get;}
   public static int MissionJump{set;get;}
   public static int MissionN2O{set;get;}
   public static bool Mission1Complete{set;get;}
   public static bool Mission2Complete{set;get;}
   /// <summary>
   /// Resets only the currency, time, distance, big-coin count and mission flags; HP, the other
   /// mission counters and the profile keep their values.
   /// </summary>
   public static void Clear(){
   		CurrentCoins = 0;
   		CurrentRed = 0;
		CurrentBlue = 0;
		CurrentPurple = 0 ;
		CurrentBlack = 0 ;
		CurrentGreen = 0 ;
		CurrentYellow = 0 ;
		CurrentTime = 0;
		CurrentDistance = 0;
		MissionBigCoins = 0;
		Mission1Complete = false;
		Mission2Complete = false;
   }

   public static List<MissionDescription> MissionList{get;set;}
   public static bool isGuideReward = false;
   public static bool isGuideBuyJump = false;
   public static bool isGuideUpgrade = false;
   public static bool isGuideBuyFly = false;
   public static bool isGuideBuyRocket = false;
   public static bool isGuideBuyMoney = false;
   public static bool isGuideStory1 = false;
   public static bool isGuideStory12 = false;

   public static bool isGuideStory2 = false;

   public static bool isGuideStory3 = false;

   //pause
   public static bool IsGamePause{get;set;}
   //GameInfo
   public static float CurrentTime{set;get;}
   public static float CurrentDistance{set;get;}
   public static GameObject GhostCar{get;set;}
   public static string SelectSC{get;set;}
   public static PlayerProfile Profile{set;get;}
   public static int GetCurrentStar(){
   	// A run that ended with zero HP scores no stars and returns before the profile is touched or
   	// saved.
   	if(HP == 0)
   		return 0;
   	// One star for finishing, plus one per completed mission: both complete gives 3, only
   	// Mission2Complete gives 2.
   	int result = 1;			
   	result = Mission1Complete ? ++ result:result;
   	result = Mission2Complete ? ++ result:result;
   	if(Profile.CompleteList.ContainsKey(SelectedLevelIndex)){
   		MissionCompleteProfile item = Profile.CompleteList[SelectedLevelIndex];
   		// A mission already recorded as complete stays true; otherwise this run's result is taken,
   		// so a stored true never reverts to false.
   		item.Mission1Complete = item.Mission1Complete ? true:Mission1Complete;

   		item.Mission2Complete = item.Mission2Complete ? true:Mission2Complete;
   	}else{
   		// There is no entry yet for this level, so a new one is created and keyed by
   		// SelectedLevelIndex.
   		MissionCompleteProfile mission = new MissionCompleteProfile();
   		mission.Index = SelectedLevelIndex;
   		mission.Mission1Complete = Mission1Complete;
   		mission.Mission2Complete = Mission2Complete;
   		Profile.CompleteList.Add(mission.Index,mission);
   		
   	}
   	// Writes the profile on every scored call, so calling this again saves again.
   	FileOperation.SaveProfile();
   	return result;
   }
   public static RankModel CurrentRank{set;get;}
   public static AudioControl ScenesMusic{set;get;}
}
