/*
 * Connects StateHolder's local save to the cloud save: AndroidPlatform passes one instance to
 * SavedGameHandler.InitGameServicesAsk, which calls back here for the save, its bytes, the loading
 * view and the player's answers. Saves go out as UTF-8 JSON written by JsonWriter and come back as
 * a JsonSave from GetObjectByString. Accepting a cloud copy replaces StateHolder's save and then
 * goes through SaveGame.
 */
using System;
using System.Text;
using Assets.Scripts.Domain;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using I2.Loc;
using JsonFx.Json;
using Platform;
using Platform.SavedGame;
using UnityEngine;
using View;

namespace State
{
	/// <summary>
	/// The game's side of the cloud save: the save in StateHolder, the loading view, and the asks
	/// through MessageView.
	/// </summary>
	public class SavedGameViewHandler : IViewHandler
	{
		/// <summary>
		/// The cloud copy last read, which the settings view describes.
		/// </summary>
		public static JsonSave LoadedSave;

		/// <summary>
		/// Read through StateHolder on each use, so once ReplaceSave swaps the object every member
		/// here sees the new save.
		/// </summary>
		private static JsonSave Save
		{
			get { return StateHolder.Instance.Save; }
		}

		public bool IsCloudSaveEnabled
		{
			get { return Save.IsCloudSaveEnabled; }
		}

		public bool HasEvent(string eventKey)
		{
			return Save.Events.Contains(eventKey);
		}

		/// <summary>
		/// Yes records the consent and signs in; no leaves the cloud save off.
		/// </summary>
		public void OpenGoogleAuthAskView()
		{
			Views.Get<MessageViewHandler>().Open(ScriptLocalization.Get(SavedGameHandler.GoogleAuthAskEvent), false, new[]
			{
				new ButtonValues {text = ScriptLocalization.Get("yes"), action = () =>
				{
					// The consent goes into Save.Events before sign-in starts, so HasEvent finds
					// it from then on.
					Save.Events.Add(SavedGameHandler.GoogleAuthAskEvent);
					Platf.Inst.InitGameServicesAsk();
					StateHolder.Instance.SaveGame();
				}},
				new ButtonValues {text = ScriptLocalization.Get("no"), action = () =>
				{
					// Turning the cloud save off is written to disk at once, and the settings
					// texts are refreshed to show the new state.
					Save.IsCloudSaveEnabled = false;
					StateHolder.Instance.SaveGame();
					SettingsViewHandler.UpdateCloudSaveTexts();
				}}
			});
		}

		public ISave GetSave()
		{
			return Save;
		}

		public void OpenBetterVersionView(ISave loadedSave)
		{
			// No has no action, so the local save stays as it is.
			Views.Get<MessageViewHandler>().Open(ScriptLocalization.Get("cloud_save_is_newer"), false, new[]
			{
				new ButtonValues {text = ScriptLocalization.Get("yes"), action = () => ReplaceSave(loadedSave)},
				new ButtonValues {text = ScriptLocalization.Get("no")}
			});
		}

		public void ShowLoading()
		{
			Views.Get<LoadingViewHandler>().Open();
		}

		public void HideLoading()
		{
			Views.Get<LoadingViewHandler>().Close();
		}

		public byte[] GetBytes()
		{
			return Encoding.UTF8.GetBytes(JsonWriter.Serialize(Save));
		}

		public ISave GetObjectByString(string str)
		{
			return JsonReader.Deserialize<JsonSave>(str);
		}

		public void ReplaceSave(ISave loadedSave)
		{
			// loadedSave must be a JsonSave, as GetObjectByString returns; any other ISave throws
			// InvalidCastException. SaveGame then raises Version and uploads the replaced save.
			StateHolder.Instance.Save = (JsonSave)loadedSave;
			StateHolder.Instance.SaveGame();
			TitleViewHandler.UptadeTexts();
		}

		public void SetLoadedSaveMeta(ISave loadedSave)
		{
			// Only kept for display; the save in use stays unchanged.
			LoadedSave = (JsonSave)loadedSave;
		}

		public void OnNotImplementedException(NotImplementedException e)
		{
			Debug.Log(e.Message);
		}

		public void OnAuthenticate()
		{
		}
	}
}
