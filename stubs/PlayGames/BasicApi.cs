// Stand-in for the Play Games configuration and saved-game types (GooglePlayGames.BasicApi and
// .SavedGame): written from the project's callers.
using System;

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }

    public class PlayGamesClientConfiguration
    {
        public bool SavedGames { get; private set; }

        public class Builder
        {
            private readonly PlayGamesClientConfiguration _config = new PlayGamesClientConfiguration();

            public Builder EnableSavedGames()
            {
                _config.SavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return _config;
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success,
        TimeoutError,
        InternalError,
        AuthenticationError,
        BadInputError
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged
    }

    /// <summary>
    /// Only the modification time here; the plugin's metadata also gives filename, description and
    /// play time.
    /// </summary>
    public interface ISavedGameMetadata
    {
        DateTime LastModifiedTimestamp { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, GooglePlayGames.BasicApi.DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    /// <summary>
    /// Only a description can be set here; the plugin's builder also takes a cover image and a
    /// played time.
    /// </summary>
    public struct SavedGameMetadataUpdate
    {
        public string Description { get; private set; }

        public class Builder
        {
            private string _description;

            public Builder WithUpdatedDescription(string description)
            {
                _description = description;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate {Description = _description};
            }
        }
    }
}
