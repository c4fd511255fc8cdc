// Stand-in for the platform leaderboards and achievements: keeps and prints each call.
using System;
using System.Collections.Generic;

public static class LeaderBoardCtrl
{
    public static readonly List<string> Calls = new List<string>();

    static void Keep(string call)
    {
        Calls.Add(call);
        Console.WriteLine("leaderboards: " + call);
    }

    public static void Authenticate() { Keep("Authenticate"); }
    public static void ReportScore(long score, string leaderboardId) { Keep("ReportScore " + score + " " + leaderboardId); }
    public static void ShowLeaderboard(string leaderboardId, bool isDirect) { Keep("ShowLeaderboard " + leaderboardId); }
    public static void ReportAchievements(string[] achievements) { Keep("ReportAchievements " + string.Join(" ", achievements)); }
    public static void ShowAchievments() { Keep("ShowAchievments"); }
    public static void ResetAchievements() { Keep("ResetAchievements"); }
}
