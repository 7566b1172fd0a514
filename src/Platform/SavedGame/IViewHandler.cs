/*
 * Collects what a saved-game flow needs from its view: cloud-save state, event checks, auth and
 * version prompts, a loading indicator, turning saves to bytes and from strings, and replacing a
 * save or its metadata.
 */
using System;

namespace Platform.SavedGame
{
    public interface IViewHandler
    {
        bool IsCloudSaveEnabled { get; }

        bool HasEvent(string eventKey);
        
        void OpenGoogleAuthAskView();

        ISave GetSave();

        void OpenBetterVersionView(ISave loadedSave);

        void ShowLoading();

        void HideLoading();

        byte[] GetBytes();

        ISave GetObjectByString(string str);

        void ReplaceSave(ISave loadedSave);

        void SetLoadedSaveMeta(ISave loadedSave);

        void OnNotImplementedException(System.NotImplementedException e);

        void OnAuthenticate();
    }
}
