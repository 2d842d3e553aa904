using UnityEngine;

/// <summary>
/// Leaderboards and achievements of the platform's game service, which is not part of this
/// program: each call is logged.
/// </summary>
public static class Scoring
{
	public static void Initialize()
	{
		Debug.Log("Scoring: Initialize");
	}
	
	public static void ShowLeaderboards()
	{
		Debug.Log("Scoring: ShowLeaderboards");
	}
	
	public static void ShowAchievements()
	{
		Debug.Log("Scoring: ShowAchievements");
	}
	
	public static void ReportAchievement(string achievement, float percent)
	{
		Debug.Log("Scoring: ReportAchievement " + achievement + " " + percent);
	}
}
