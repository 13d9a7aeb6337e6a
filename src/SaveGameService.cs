using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

/// <summary>
/// Singleton holding the saved game; every change is written to the Play Games saved game while
/// signed in, and the stored copy is read back after each sign-in.
/// </summary>
public sealed class SaveGameService
{
    #region Fields

    private static readonly SaveGameService _instance = new SaveGameService();

    private const string SaveName = "SavedGame";

    #endregion

    #region Props

    /// <summary>
    /// Callers change its fields and pass it to SaveToCloud.
    /// </summary>
    public SavedGame State { get; private set; }

    #endregion

    #region Ctor

    public SaveGameService()
    {
        // A player with no save hears music.
        State = new SavedGame { MusicEnabled = true };
        AchievementsGoogle.Authorized += HandleAuthorized;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// StateChanged goes out before the cloud write, so the music and its button react at once.
    /// </summary>
    public void SaveToCloud(SavedGame value)
    {
        State = value;
        if (StateChanged != null)
        {
            StateChanged(State);
        }

        if (Social.localUser.authenticated)
        {
            byte[] data = Encoding.UTF8.GetBytes(JsonUtility.ToJson(value));
            OpenSavedGame((status, metadata) =>
            {
                if (status == SavedGameRequestStatus.Success)
                {
                    PlayGamesPlatform.Instance.SavedGame.CommitUpdate(metadata, new SavedGameMetadataUpdate.Builder().Build(), data,
                        (commitStatus, commitMetadata) => { Debug.Log("[SAVE] " + commitStatus); });
                }
            });
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// An empty save keeps the current state; StateChanged is raised either way, so listeners
    /// follow the stored setting from the start.
    /// </summary>
    private void HandleAuthorized(bool success)
    {
        if (!success)
        {
            return;
        }

        OpenSavedGame((status, metadata) =>
        {
            if (status != SavedGameRequestStatus.Success)
            {
                return;
            }

            PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(metadata, (readStatus, data) =>
            {
                if (readStatus == SavedGameRequestStatus.Success && data.Length > 0)
                {
                    State = JsonUtility.FromJson<SavedGame>(Encoding.UTF8.GetString(data));
                }
                if (StateChanged != null)
                {
                    StateChanged(State);
                }
            });
        });
    }

    private void OpenSavedGame(Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
    {
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(SaveName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, callback);
    }

    #endregion

    #region Events

    public event Action<SavedGame> StateChanged;

    #endregion

    #region Singleton

    public static SaveGameService Instance
    {
        get { return _instance; }
    }

    #endregion
}
