// Stand-in for the TalkingData analytics SDK: it records each call in TalkingDataGA.Calls and sends nothing.
using System.Collections.Generic;

public enum AccountType { REGISTERED }

public static class TalkingDataGA
{
	public static List<string> Calls = new List<string>();

	public static void OnStart(string appId, string channelId) { Calls.Add("OnStart " + appId + " " + channelId); }
	public static void OnEnd() { Calls.Add("OnEnd"); }
	public static void SetLogOn() { Calls.Add("SetLogOn"); }
	/// <summary>
	/// Gives the fixed string "device" here; the real SDK returns the device's own ID.
	/// </summary>
	public static string GetDeviceId() { Calls.Add("GetDeviceId"); return "device"; }
}

public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId)
	{
		TalkingDataGA.Calls.Add("SetAccount " + accountId);
		return new TDGAAccount();
	}

	public void SetAccountType(AccountType type) { TalkingDataGA.Calls.Add("SetAccountType " + type); }
}
