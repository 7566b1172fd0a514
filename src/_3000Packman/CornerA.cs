/*
 * Forwards each 2D trigger entry to its host Corner, passing itself as the entered side.
 */
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;


namespace _3000Packman
{
	public class CornerA : MonoBehaviour
	{
		public TMPro.TextMeshPro textPrefab;
		public Corner host;


		private void OnTriggerEnter2D(Collider2D other)
		{
			host.OnEnter(this);
		}
	}
}
