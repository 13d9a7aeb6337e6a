// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): not the sign-in
// service, one player kept in memory. Sign-in answers a second later on the main thread and is
// refused when the environment variable PLAYGAMES_OFFLINE is 1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static readonly PlayGamesPlatform _instance = new PlayGamesPlatform();

        private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        private PlayGamesPlatform()
        {
            this.SavedGame = new SavedGameClient(this);
        }

        public static PlayGamesPlatform Instance
        {
            get { return _instance; }
        }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public bool authenticated { get; private set; }

        public ISavedGameClient SavedGame { get; private set; }

        internal bool SavedGamesEnabled { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance.SavedGamesEnabled = configuration.SavedGamesEnabled;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = _instance;
            return _instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            bool success = Environment.GetEnvironmentVariable("PLAYGAMES_OFFLINE") != "1";
            Task.Delay(1000).ContinueWith(_ => Loom.QueueOnMainThread(() =>
            {
                this.authenticated = success;
                callback(success);
            }));
        }

        /// <summary>
        /// Each achievement keeps its highest progress.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (this.authenticated)
            {
                double kept;
                this.achievements.TryGetValue(achievementID, out kept);
                this.achievements[achievementID] = Math.Max(kept, progress);
            }
            callback(this.authenticated);
        }

        /// <summary>
        /// Each leaderboard keeps the player's best score.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (this.authenticated)
            {
                long kept;
                this.bestScores[board] = this.bestScores.TryGetValue(board, out kept) ? Math.Max(kept, score) : score;
            }
            callback(this.authenticated);
        }

        /// <summary>
        /// This stub only prints a line to the console for this call and ShowLeaderboardUI. The
        /// Play Games plugin opens its own achievements and leaderboard screens instead.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Console.WriteLine("[Play Games] achievements: " + (this.achievements.Count == 0 ? "none" :
                string.Join(", ", this.achievements.OrderBy(a => a.Key).Select(a => a.Key + " " + a.Value + "%"))));
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long best;
            Console.WriteLine("[Play Games] leaderboard " + leaderboardId + ": " +
                (this.bestScores.TryGetValue(leaderboardId, out best) ? "best score " + best : "no score"));
        }

        /// <summary>
        /// Answers with the player's best score, or no PlayerScore when the player has none.
        /// </summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            long best;
            callback(new LeaderboardScoreData
            {
                PlayerScore = this.bestScores.TryGetValue(leaderboardId, out best) ? new PlayGamesScore(best) : null
            });
        }
    }

    public sealed class PlayGamesScore : IScore
    {
        public PlayGamesScore(long value)
        {
            this.value = value;
        }

        public long value { get; private set; }

        public string formattedValue
        {
            get { return this.value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public sealed class PlayGamesClientConfiguration
    {
        public bool SavedGamesEnabled { get; private set; }

        public sealed class Builder
        {
            private bool savedGames;

            public Builder EnableSavedGames()
            {
                this.savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { SavedGamesEnabled = this.savedGames };
            }
        }
    }

    public enum LeaderboardStart
    {
        PlayerCentered
    }

    public enum LeaderboardCollection
    {
        Public
    }

    public enum LeaderboardTimeSpan
    {
        AllTime
    }

    public sealed class LeaderboardScoreData
    {
        public IScore PlayerScore { get; internal set; }
    }
}
