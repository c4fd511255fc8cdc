// Stand-in for Steam (Steamworks.NET's SteamManager and SteamUserStats, and the leaderboards of
// LapinerTools.Steam): a logged-in client that keeps and prints what it is given.
using System;
using System.Collections.Generic;

public static class SteamManager
{
    /// <summary>
    /// Always true here, unlike Steamworks.NET's SteamManager, where it becomes true only after the
    /// Steam API starts successfully.
    /// </summary>
    public static bool Initialized { get { return true; } }
}

namespace Steamworks
{
    public static class SteamUserStats
    {
        public static readonly HashSet<string> Achievements = new HashSet<string>();
        static bool isChanged;

        public static bool SetAchievement(string name)
        {
            if (Achievements.Add(name))
            {
                isChanged = true;
                Console.WriteLine("steam achievement: " + name);
            }
            return true;
        }

        public static bool StoreStats()
        {
            if (isChanged) Console.WriteLine("steam stats stored");
            isChanged = false;
            return true;
        }
    }
}

namespace LapinerTools.Steam
{
    public class SteamLeaderboardsMain
    {
        public static SteamLeaderboardsMain Instance { get; } = new SteamLeaderboardsMain();

        public readonly Dictionary<string, int> Scores = new Dictionary<string, int>();

        public void UploadScore(string leaderboardName, int score, Action<bool> onUploaded)
        {
            Scores[leaderboardName] = score;
            Console.WriteLine("steam score " + score + " uploaded to " + leaderboardName);
            onUploaded(true);
        }
    }
}
