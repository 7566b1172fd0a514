// Stand-in for the Play Games sign-in and saved-games service (GooglePlayGames): written from the
// project's callers. Sign-in always succeeds; each saved-game snapshot is a file in the folder
// PlayGames under the persistent data folder, so a run can read what an earlier one wrote. Opening
// a snapshot succeeds unless a test's own call has set OpenAnswers.
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;
        private bool _authenticated;
        private ISavedGameClient _savedGame;

        /// <summary>
        /// Set by tests only: every snapshot open is then answered with this status.
        /// </summary>
        public static SavedGameRequestStatus OpenAnswers = SavedGameRequestStatus.Success;

        public static PlayGamesPlatform Instance
        {
            get { return _instance ?? (_instance = new PlayGamesPlatform()); }
        }

        public ISavedGameClient SavedGame
        {
            get { return _savedGame; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            Instance._savedGame = config.SavedGames ? new FolderSavedGameClient() : null;
        }

        public static void Activate()
        {
        }

        public void Authenticate(Action<bool> callback)
        {
            _authenticated = true;
            Console.WriteLine("PlayGames: signed in");
            callback(true);
        }

        public bool IsAuthenticated()
        {
            return _authenticated;
        }

        /// <summary>
        /// The snapshots on this machine, one file a name.
        /// </summary>
        private class FolderSavedGameClient : ISavedGameClient
        {
            private class Metadata : ISavedGameMetadata
            {
                public string Path;
                public DateTime LastModifiedTimestamp { get; set; }
            }

            public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
                Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                if (OpenAnswers != SavedGameRequestStatus.Success)
                {
                    Console.WriteLine("PlayGames: snapshot " + filename + " not opened (" + OpenAnswers + ")");
                    callback(OpenAnswers, null);
                    return;
                }
                var folder = System.IO.Path.Combine(Application.persistentDataPath, "PlayGames");
                Directory.CreateDirectory(folder);
                var path = System.IO.Path.Combine(folder, filename);
                callback(SavedGameRequestStatus.Success, new Metadata {Path = path, LastModifiedTimestamp = File.Exists(path) ? File.GetLastWriteTime(path) : DateTime.Now});
            }

            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
            {
                var path = ((Metadata)metadata).Path;
                completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : null);
            }

            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
                Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                var path = ((Metadata)metadata).Path;
                File.WriteAllBytes(path, updatedBinaryData);
                Console.WriteLine("PlayGames: snapshot " + System.IO.Path.GetFileName(path) + " written (" + updateForMetadata.Description + ")");
                callback(SavedGameRequestStatus.Success, new Metadata {Path = path, LastModifiedTimestamp = File.GetLastWriteTime(path)});
            }
        }
    }
}
