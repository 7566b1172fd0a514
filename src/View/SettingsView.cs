/*
 * Declares the identifiers the settings screen binds to, one static field per bound element. The
 * names cover visibility flags, buttons and texts for sound, music, language, cloud save and
 * notifications. The fields are never assigned in this class and serve only as names referenced
 * inside binding expressions.
 */
using System.Linq.Expressions;

using Assets.MeldeFen.Common.Utils;
using MeldeFen.TK2DEasyBinding.MonoView;
using FlatKit;
using MarchingBytes;
using UnityEngine;
using Assets.Scripts.View.Attribute;
using DG.Tweening;

namespace View
{
	public class SettingsView
	{
		public static object IsVisible;
		public static object Play;
		public static object Back;
		public static object PackName;
		public static object IsSoundOff;
		public static object IsMusicOff;
		public static object SoundButton;
		public static object MusicButton;
		public static object LanguageButton;
		public static object AchievmentsButton;
		public static object ResetGameProgress;
		public static object CheckAllGames;
		public static object CloudSaveButtonText;
		public static object CloudSaveDate;
		public static object CloudSaveHopover;
		public static object CloudSaveM3;
		public static object ToggleCloudSave;
		public static object ToggleNotifications;
		public static object NotificationsButtonText;
		public static object LanguageSprite;
		public static object IsLanguageSelect;

		public static object IsShareVisible;

	}
}
