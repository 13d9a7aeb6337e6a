// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): calls go to
// the active platform, as in Unity; only the members that the game's scripts call.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Null until set, so every member throws before then; in Unity it starts as the platform's
        /// default.
        /// </summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ShowAchievementsUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }

        string formattedValue { get; }
    }
}
