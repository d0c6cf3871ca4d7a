using System.Collections.Generic;

// The saved player (FileOperation writes it with BinaryFormatter). A new one is a new player: level 0 of map 0
// open, the tutorial guide (isGudie3) and the guide tips on, Lady and Boss cars locked, the game not bought.
[System.Serializable]
public class PlayerProfile {
	public int Coins;
	public int RedStone = 6, BlueStone = 6, GreenStone = 6, BlackStone = 6, PurpleStone = 6, YellowStone = 6;
	public int RocketEjectorCount, FlyEjectorCount;
	public int curPlayerId = 1;
	public int playerDistance;
	// TomorrowDay 0: the first daily check always counts as a new day.
	public int EveryDayRewardCount, TomorrowDay;
	// Car stats at upgrade level 0; RMBInit's full upgrade sets the maxima.
	public int MaxHP_Lady = 8, MaxHP_Yellow = 5, MaxHP_Boss = 6;
	public int Speed_Lady = 50, Speed_Yellow = 40, Speed_Boss = 45;
	public int SprayDistance_Lady = 4, SprayDistance_Yellow = 4, SprayDistance_Boss = 4;
	public int Nitrogen_Lady = 5, Nitrogen_Yellow = 5, Nitrogen_Boss = 5;
	public bool isBuyGame;
	// Nothing in the scripts clears guides 1 and 2, so they start off; guide 3 ends with the purchase.
	public bool isGudie1, isGudie2, isGudie3 = true;
	public bool isGuideBuyJump = true, isGuideBuyFly = true, isGuideUpgrade = true, isGuideBuyRocket = true, isGuideBuyMoney = true;
	public bool isPlayMusic = true, isPlaySound = true, isOpenEffect = true;
	public bool isOpenMagnet, isOpenThroughwall, isOpenImmuneSubSpeep, isOpenDoubleJump, isFlyTimeSubCD;
	public bool isShowFly, isShowrocket, isShowMarketingAndChallenge;
	public bool isRankFirstReward = true, isRankSecondReward = true, isRankThirdlyReward = true;
	// True = still locked.
	public bool HasLadyCar = true, HasBossCar = true;
	// [map, level]: 8 maps of 16 levels.
	public bool[,] LevelLock = new bool[8, 16];
	public int[,] StarCount = new int[8, 16];
	public bool[,] levelFirstReward = new bool[8, 16];
	public float[,] BestDistanceRecord = new float[8, 16];
	// [car, stat]: the 7 racers of the carousel, 4 upgrades each, 0 to 5.
	public int[,] Strengthenlevels = new int[7, 4];
	public Dictionary<int, MissionCompleteProfile> CompleteList = new Dictionary<int, MissionCompleteProfile>();
	public List<RankModel> RankList = new List<RankModel>();

	public PlayerProfile(){
		for(int m=0;m<8;m++){
			for(int l=0;l<16;l++){
				LevelLock[m,l] = m != 0 || l != 0;
				levelFirstReward[m,l] = true;
			}
		}
		// 30 rivals, best first, then the player.
		for(int i=0;i<30;i++){
			RankList.Add(new RankModel{ Name = "车手" + (i+1), Journey = 6000 - i*200, GrowUpValue = 300 - i*5, PhotoId = i+1, CarIndex = i%3, Num = i+1 });
		}
		RankList.Add(new RankModel{ Name = "我", PhotoId = 100, CarIndex = 1, IsPlayer = true, Num = 31 });
	}
}
