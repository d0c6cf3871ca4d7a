using UnityEngine;

/// <summary>
/// Builds the mission goal text for a level's objectives.
/// </summary>
public class MissionShow  {

	public MissionShow ()
	{

	}
	
	/// <summary>
	/// 终点胜利模式
	/// </summary>
	/// 
	/// <returns>The to finish.</returns>
	/// <param name="id">场景Id (0.终点1.龙卷风2.鲨鱼口3.沙尘暴4.陨石5.冲浪板6.地陷7.建筑8.UFO)</param>
	public static string GetToFinish(int id)
	{
		if(id == 0)
		{
			return "到达终点";
		}
		else if(id == 1)
		{
			return "摆脱龙卷风";
		}
		else if(id == 2)
		{
			return "鲨口脱险";
		}
		else if(id == 3)
		{
			return "摆脱沙尘暴";
		}
		else if(id == 4)
		{
			return "躲避陨石";
		}
		else if(id == 5)
		{
			return "躲避冲浪板";
		}
		else if(id == 6)
		{
			return "小心地陷";
		}
		else if(id == 7)
		{
			return "躲避建筑塌陷";
		}
		else if(id == 8)
		{
			return "UFO攻击下存活";
		}
		
		return "到达终点";
	}
	
	
	/// <summary>
	/// 角色满血生命
	/// </summary>
	/// <returns>The hp finish.</returns>
	public static string FullHpFinish()
	{
		return "保持满血";
	}
	
	
	/// <summary>
	/// 金币
	/// </summary>
	/// <returns>The money.</returns>
	public static string CollectMoney(int count)
	{
		// The count is inserted as given; zero or negative values are not rejected.
		return "收集" + count.ToString() + "颗金币";
	}

	public static string CollectBigMoney(int count)
	{
		return "收集" + count.ToString() + "颗大金币";
	}
	
	/// <summary>
	/// 氮气速度
	/// </summary>
	/// <returns>The speed.</returns>
	public static string NitrogenSpeed(int count)
	{
		return "氮气加速达到" + count.ToString() + "档";
	}
	
	
	/// <summary>
	/// 飞天喷射
	/// </summary>
	/// <returns>The fly count.</returns>
	public static string UseFlyCount(int count)
	{
		return "使用飞天喷射" + count.ToString() + "次";
	}
	
	
	/// <summary>
	/// 变身火箭
	/// </summary>
	/// <returns>The rocket count.</returns>
	public static string UseRocketCount(int count)
	{
		return "变身火箭" + count.ToString() + "次";
	}


	/// <summary>
	/// 二段跳跃
	/// 使用二段跳跃
	/// </summary>
	/// <returns>The jump count.</returns>
	public static string DoubleJumpCount(int count)
	{
		return "二段跳跃" + count.ToString() + "次";
	}


	/// <summary>
	/// 使用Emily开始
	/// </summary>
	/// <returns>The emily pass.</returns>
	public static string UseEmilyPass()
	{
		return "使用Emily开始游戏";
	}

	/// <summary>
	/// 使用Honor开始
	/// </summary>
	/// <returns>The honor pass.</returns>
	public static string UseHonorPass()
	{
		return "使用Honor开始游戏";
	}
	
}
