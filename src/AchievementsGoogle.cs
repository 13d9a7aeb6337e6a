/*
 * Signs the player in to Google Play Games when the scene starts and keeps achievements and the
 * leaderboard in step with each finished run. Start sets up the platform and then subscribes
 * HandleRecordChange to the game service's end and loss events, so every final spell count is
 * reported while the player is signed in. The other static methods open the native achievement and
 * leaderboard screens or read the player's stored score. Each one falls back to a message dialog
 * or a false result when nobody is signed in.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class AchievementsGoogle : MonoBehaviour
{
    /// <summary>
    /// Raised with the sign-in result once the authentication callback returns; it is not raised
    /// when the player is already signed in at Start.
    /// </summary>
    public static event Action<bool> Authorized;
    private InvokerService service = InvokerService.Instance;

    private void Start()
    {
        // Calling this static method forces the ad service's static constructor to run, which
        // creates the interstitial and requests the first ad.
        AdvertismentService.Init();
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        service.GameEnded += HandleRecordChange;
        service.GameLost += HandleRecordChange;

        if (!Social.localUser.authenticated)
        {
            // The loading overlay is counted up here and counted down inside the callback on both
            // success and failure, so the two calls stay paired.
            LoadingScript.Instance.StartLoading();

            Social.localUser.Authenticate(success =>
            {
                if (Authorized != null)
                {
                    Authorized(success);
                }
                if (!success)
                {
                    ModalDialog.MessageDialog("Connection failed", "Unable to log in google play services \nMost functions wouldn't be available", "Ok", () =>{});
                }
                LoadingScript.Instance.FinishLoading();
            });
        }
    }

    public static void HandleRecordChange(int newRecord)
    {
        if (Social.localUser.authenticated)
        {
            SetAchievements(newRecord);
            SetLeaderboard(newRecord);
        }
    }

    /// <summary>
    /// Callback gets false and 0 when signed out; otherwise the player's own all-time public score,
    /// or 0 before the player has one.
    /// </summary>
    public static void GetScoreFromLeaderboard(Action<bool, int> callback)
    {
        if (Social.localUser.authenticated)
        {
            // Requests one row centred on the player from the public all-time list; only the
            // player's own entry is read, and its long value is narrowed to int.
            PlayGamesPlatform.Instance.LoadScores("LEADERBOARD_ID_PLACEHOLDER",
                GooglePlayGames.BasicApi.LeaderboardStart.PlayerCentered, 1,
                GooglePlayGames.BasicApi.LeaderboardCollection.Public,
                GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime,
                data => callback(true, data.PlayerScore == null ? 0 : (int)data.PlayerScore.value));
        }
        else
        {
            callback(false, 0);
        }
    }

    public static void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            ModalDialog.MessageDialog("Authorization failed", "You are not logged in google play services", "Ok", () => { });
        }
    }

    public static void ShowLeaderbord()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
        }
        else
        {
            ModalDialog.MessageDialog("Authorization failed", "You are not logged in google play services", "Ok", () => { });
        }
    }

    private static void SetAchievements(int newNumber)
    {
        // The thresholds are cumulative and strict: a count of 18 passes the 0 and 15 checks and
        // reports the first two achievements, while exactly 15 reports only the first.
        if (newNumber > 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_1_PLACEHOLDER", 100.0, success => { Debug.Log(success ? "Lucky" : "Unlucky"); });
        }
        if (newNumber > 15)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_2_PLACEHOLDER", 100.0, success => { Debug.Log(success ? "Lucky" : "Unlucky"); });
        }
        if (newNumber > 20)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_3_PLACEHOLDER", 100.0, success => { Debug.Log(success ? "Lucky" : "Unlucky"); });
        }
        if (newNumber > 25)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_4_PLACEHOLDER", 100.0, success => { Debug.Log(success ? "Lucky" : "Unlucky"); });
        }
        if (newNumber > 30)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_5_PLACEHOLDER", 100.0, success => { Debug.Log(success ? "Lucky" : "Unlucky"); });
        }
    }

    private static void SetLeaderboard(int newNumber)
    {
        // Every finished run's count is submitted, not only new bests.
        Social.ReportScore(newNumber, "LEADERBOARD_ID_PLACEHOLDER", success => { Debug.Log(success ? "Lucky" : "Unlucky"); });
    }
}
