/*
 * Fills the three mission lines of the pause screen. In endless mode all three show the same
 * caption; otherwise the texts come from StaticInfo.CurrentLevel, as in GameMissionInit.
 */
using UnityEngine;

public class GamePauseInit : MonoBehaviour 
{
	public SpriteText missionFont1;
	public SpriteText missionFont2;
	public SpriteText missionFont3;
	
	void Start () 
	{
		if(CoverEvent.modelType == ModelType.SelectMapModel)
		{
			missionFont1.Text = "无尽模式";
			missionFont2.Text = "无尽模式";
			missionFont3.Text = "无尽模式";
		}
		else
		{
			// With no current level, the lines keep their existing text.
			LevelModel lm = StaticInfo.CurrentLevel;
			if(lm != null)
			{
				missionFont1.Text = MissionShow.GetToFinish(lm.LevelTip);
				missionFont2.Text = InitFont(lm.Mission1Index, lm.Mission1Value);
				missionFont3.Text = InitFont(lm.Mission2Index, lm.Mission2Value);
			}
		}
	}
	
	/// <summary>
	/// Uses the same mapping as GameMissionInit.InitFont, so any change to the mission indices or
	/// texts must be made in both places; an unknown index returns an empty string.
	/// </summary>
	string InitFont(int index, int value)
	{
		if(index == ScenesControler.FullHealth)
		{
			return MissionShow.FullHpFinish();
		}
		
		if(index == ScenesControler.GetCoin)
		{
			return MissionShow.CollectMoney(value);
		}
		
		if(index == ScenesControler.GetBigCoin)
		{
			return MissionShow.CollectBigMoney(value);
		}
		
		if(index == ScenesControler.SpeedUp5)
		{
			return MissionShow.NitrogenSpeed(value);
		}
		
		if(index == ScenesControler.Fly)
		{
			return MissionShow.UseFlyCount(value);
		}
		
		if(index == ScenesControler.Rush)
		{
			return MissionShow.UseRocketCount(value);
		}
		
		if(index == ScenesControler.Jump)
		{
			return MissionShow.DoubleJumpCount(value);
		}
		
		if(index == ScenesControler.UseEmily)
		{
			return MissionShow.UseEmilyPass();
		}
		
		if(index == ScenesControler.UseHonor)
		{
			return MissionShow.UseHonorPass();
		}
		return string.Empty;
	}
	
	void Update () 
	{
		
	}
}
