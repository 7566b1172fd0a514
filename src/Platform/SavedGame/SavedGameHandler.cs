/*
 * Syncs one named Google Play Games saved game with the local save held by an IViewHandler.
 * InitGameServicesAsk stops at once when cloud saves are off, and otherwise either signs in
 * straight away or only opens the ask view. After a successful sign-in, the remote save is loaded
 * and compared by Version with the local one. Loading passes its result through callbacks from
 * OpenSavedGame to OnSavedGameOpened, then LoadGameData and OnSavedGameDataRead. SaveGameInCloud
 * reloads the remote copy first and commits through DoSave against _currentSavedGame, which that
 * load has just set.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System.Text;

namespace Platform.SavedGame
{

    public class SavedGameHandler
    {

        /// <summary>
        /// When the view handler reports this event, services start directly; otherwise the ask
        /// view is opened instead.
        /// </summary>
        public const string GoogleAuthAskEvent = "google_auth_ask";

        /// <summary>
        /// Every open uses this one snapshot name, so there is a single cloud slot.
        /// </summary>
        private const string GooglePlaySaveName = "play_services_save";

        /// <summary>
        /// Metadata from the latest successful open or commit; DoSave commits against it, so a
        /// successful open must come first.
        /// </summary>
        private ISavedGameMetadata _currentSavedGame = null;
        private IViewHandler _viewHandler;

        public SavedGameHandler()
        {
        }

        public void InitGameServicesAsk(IViewHandler viewHandler, bool skipLoading)
        {
            // Stored before the enabled check, so SaveGameInCloud can still read the local save
            // afterwards; every other method dereferences this field.
            _viewHandler = viewHandler;

            if(!_viewHandler.IsCloudSaveEnabled)
            {
                return;
            }

            if (_viewHandler.HasEvent(GoogleAuthAskEvent))
            {
                InitGameServices(skipLoading);
            }
            else
            {
                _viewHandler.OpenGoogleAuthAskView();
            }

        }

        /// <summary>
        /// skipLoading only stops the loading view from being shown; both sign-in outcomes still
        /// call HideLoading.
        /// </summary>
        private void InitGameServices(bool skipLoading)
        {
            if (!skipLoading)
            {
                _viewHandler.ShowLoading();
            }

            // Saved games are enabled here because every later open, read and commit goes through
            // PlayGamesPlatform.Instance.SavedGame.
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .EnableSavedGames()
                .Build();

            PlayGamesPlatform.InitializeInstance(config);

            PlayGamesPlatform.Activate();

            PlayGamesPlatform.Instance.Authenticate(status =>
            {
                if (status)
                {
                    _viewHandler.OnAuthenticate();

                    // On a failed open or read, DoLoadSave or LoadGameData hides the loading view
                    // itself and this callback never runs, so loading is hidden on every path that
                    // reports back.
                    LoadRemoteSave(() => 
                    {
                        _viewHandler.HideLoading();
                    });
                }
                else
                {
                    _viewHandler.HideLoading();
                }
            });
        }

        private void OpenSavedGame(string filename, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            DebugMSG("Openning saved game");

            // Without sign-in the callback gets AuthenticationError synchronously, and no request
            // is made.
            if (!PlayGamesPlatform.Instance.IsAuthenticated())
            {
                // if not logged in return Authentication error
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

            if (savedGameClient == null)
            {
                DebugMSG(("saved-game-client is null"));
                callback(SavedGameRequestStatus.InternalError, null);
                return;
            }


            try
            {
                // Conflicting snapshots are resolved by keeping the one with the longest playtime,
                // and the data may come from the local cache.
                savedGameClient.OpenWithAutomaticConflictResolution(
                    filename,
                    DataSource.ReadCacheOrNetwork,
                    ConflictResolutionStrategy.UseLongestPlaytime,
                    callback);
            } catch (NotImplementedException e)
            {
                // Here the callback is never invoked, so the load chain stops and only the view
                // handler reacts.
                _viewHandler.OnNotImplementedException(e);
            }

        }

        /// <summary>
        /// Remembers the opened metadata so a later commit targets the same snapshot; on failure
        /// the callback gets a null metadata.
        /// </summary>
        private void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game, Action<ISavedGameMetadata> callback)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                DebugMSG("Save opened");
                _currentSavedGame = game;

                if (callback != null)
                {
                    callback(game);
                }
            }
            else
            {
                DebugMSG("Save not opened");

                if (callback != null)
                {
                    callback(null);
                }
            }
        }

        /// <summary>
        /// Sends the view handler's current bytes to whichever snapshot was opened or written last.
        /// </summary>
        private void DoSave()
        {
            SaveGame(_currentSavedGame, _viewHandler.GetBytes());
        }

        private void DoLoadSave(Action<ISave> callback)
        {
            // A failed open ends here: the loading view is hidden and the callback is not called.
            OpenSavedGame(GooglePlaySaveName, (status, game) => OnSavedGameOpened(status, game, (ISavedGameMetadata metadata) =>
            {
                if (status == SavedGameRequestStatus.Success)
                {
                    LoadGameData(metadata, callback);
                }
                else
                {
                    _viewHandler.HideLoading();
                }
            }));

        }

        /// <summary>
        /// On a read failure, the loading view is hidden and the callback is not called.
        /// </summary>
        private void LoadGameData(ISavedGameMetadata game, Action<ISave> callback)
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.ReadBinaryData(game, (status, bytes) =>
            {
                if (status == SavedGameRequestStatus.Success)
                {
                    OnSavedGameDataRead(game, status, bytes, callback);
                }
                else
                {
                    _viewHandler.HideLoading();
                }
            });
        }

        private void OnSavedGameDataRead(ISavedGameMetadata game, SavedGameRequestStatus status, byte[] data, Action<ISave> callback)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                // Null data or empty text give a null save, which callers treat as no remote copy:
                // LoadRemoteSave keeps the local save and SaveGameInCloud writes.
                if (data == null)
                {
                    callback(null);
                    return;
                }

                string objText = Encoding.UTF8.GetString(data);

                if(string.IsNullOrEmpty(objText))
                {
                    callback(null);
                    return;
                }

                ISave loadedSave = _viewHandler.GetObjectByString(objText);
                // The parsed save carries the snapshot's last-modified time from the cloud
                // metadata.
                loadedSave.SetCloudTimestamp(game.LastModifiedTimestamp);

                callback(loadedSave);
            }
            else
            {
                DebugMSG("Save read FAIL " + status);
                callback(null);
            }
        }

        private void DebugMSG(string msg)
        {
            MonoBehaviour.print("CLOUD_SAVE: " + msg);
        }

        private void SaveGame(ISavedGameMetadata game, byte[] savedData)
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

            // The description records the device's local time at commit.
            SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder()
                .WithUpdatedDescription("Saved game at " + DateTime.Now);

            SavedGameMetadataUpdate updatedMetadata = builder.Build();
            savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
        }

        private void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                DebugMSG("Save written OK");
                // Keeping the metadata returned by the commit makes the next DoSave target the
                // newest snapshot.
                _currentSavedGame = game;
            }
            else
            {
                DebugMSG("Save not written FAIL");
            }
        }

        private void LoadRemoteSave(Action callback)
        {
            // The local save is read before the asynchronous load so that its Version can be
            // compared with the remote one.
            ISave save = _viewHandler.GetSave();

            DoLoadSave((ISave loadedSave) => 
            {
                if (loadedSave != null)
                {
                    _viewHandler.SetLoadedSaveMeta(loadedSave);
                }

                // Example: local 12 and remote 15 take this branch; local 5 and remote 5 do not.
                if (loadedSave != null && loadedSave.Version > save.Version)
                {
                    // The callback runs first in both branches, so loading is hidden before any
                    // replace or view opens.
                    callback();
                    DebugMSG("ask to replace local version and replace if yes");
                    // Reads the local save again rather than using the captured one; at Version 10
                    // or below the remote save replaces it without asking, and above that the
                    // player is shown the better-version view.
                    if (_viewHandler.GetSave().Version <= 10)
                    {
                        _viewHandler.ReplaceSave(loadedSave);
                    }
                    else
                    {
                        _viewHandler.OpenBetterVersionView(loadedSave);
                    }
                }
                else
                {
                    callback();

                    if(loadedSave == null)
                    {
                        DebugMSG("LOADED SAVE IS NULL");
                    }

                    if(loadedSave != null)
                    {
                        DebugMSG("do nothing versions local/server: " + save.Version + "/" + loadedSave.Version);
                    }
                }
            });
        }

        public void SaveGameInCloud()
        {
            ISave save = _viewHandler.GetSave();

            // The flag is checked on the local save itself; when the player is not signed in,
            // nothing happens either.
            if (!save.IsCloudSaveEnabled)
            {
                return;
            }

            if (PlayGamesPlatform.Instance.IsAuthenticated())
            {
                DoLoadSave((ISave loadedSave) =>
                {
                    // Example: with no remote save or remote 5 against local 5, the save is
                    // written; remote 6 against local 5 opens the ask view and writes nothing.
                    if (loadedSave == null || loadedSave.Version <= save.Version)
                    {
                        DebugMSG("save game on server");
                        DoSave();
                    }
                    else
                    {
                        DebugMSG("ask to replace local version and replace if yes");
                        _viewHandler.OpenBetterVersionView(loadedSave);
                    }
                });

            }
        }
    }

}
