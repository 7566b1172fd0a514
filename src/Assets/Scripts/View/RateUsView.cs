/*
 * Holds one static IsVisible field, typed object and shared program-wide.
 */
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.View
{
	public class RateUsView
	{
		public static object IsVisible;
	}
}
