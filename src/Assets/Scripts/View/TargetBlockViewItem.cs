/*
 * Plain data holder pairing a text string with a sprite string.
 */
using UnityEngine;

namespace Assets.Scripts.View
{
	public class TargetBlockViewItem
	{
		public string Text;
		public string Sprite;
	}
}
