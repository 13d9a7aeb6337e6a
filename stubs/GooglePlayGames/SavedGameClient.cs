// Stand-in for Google Play Games' saved games (GooglePlayGames.BasicApi.SavedGame): each named save's
// bytes are kept in memory for the signed-in player; a save never written reads as no bytes.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum DataSource
    {
        ReadCacheOrNetwork
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }

    public enum SavedGameRequestStatus
    {
        Success,
        AuthenticationError
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public sealed class Builder
        {
            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    internal sealed class SavedGameClient : ISavedGameClient
    {
        private readonly PlayGamesPlatform platform;
        private readonly Dictionary<string, byte[]> saves = new Dictionary<string, byte[]>();

        public SavedGameClient(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        /// <summary>
        /// Needs a signed-in player and saved games enabled in the configuration.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            // The callback runs at once, inside this call. The Play Games plugin answers later,
            // through its callback.
            bool open = this.platform.authenticated && this.platform.SavedGamesEnabled;
            callback(open ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, open ? new Metadata(filename) : null);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            byte[] data;
            completedCallback(SavedGameRequestStatus.Success, this.saves.TryGetValue(metadata.Filename, out data) ? data : new byte[0]);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            this.saves[metadata.Filename] = updatedBinaryData;
            callback(SavedGameRequestStatus.Success, metadata);
        }

        private sealed class Metadata : ISavedGameMetadata
        {
            public Metadata(string filename)
            {
                this.Filename = filename;
            }

            public string Filename { get; private set; }
        }
    }
}
