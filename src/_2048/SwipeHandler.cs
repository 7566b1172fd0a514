/*
 * Turns a press and release on a tk2d item into a swipe: Down stores the pointer position, and
 * Release invokes onSwipeX or onSwipeY with the raw drag vector.
 */
using UnityEngine;

namespace _2048
{
	public class SwipeHandler : MonoBehaviour
	{
		public tk2dUIItem uiItem;

		public VectorEvent onSwipeX, onSwipeY;
		private Vector3 _startDragPosition;
		private Vector3 _endDragPosition;

		private void OnEnable()
		{
			uiItem.OnDown += Down;
			uiItem.OnRelease += Release;
		}

		private void OnDisable()
		{
			uiItem.OnDown -= Down;
			uiItem.OnRelease -= Release;
		}

		private void Down()
		{
			_startDragPosition = Input.mousePosition;
		}

		private void Release()
		{
			_endDragPosition = Input.mousePosition;
			var dragDir = _endDragPosition - _startDragPosition;
			// One axis must pass 50 pixels and outweigh the other; for example, (80, 30) fires
			// onSwipeX, while (40, 10) or (60, 60) fire nothing.
			if(Mathf.Abs(dragDir.x) > 50 && Mathf.Abs(dragDir.x) > Mathf.Abs(dragDir.y))
			{
				if(onSwipeX != null)
				{
					onSwipeX.Invoke(dragDir);
				}
			}
			else if(Mathf.Abs(dragDir.y) > 50 && Mathf.Abs(dragDir.y) > Mathf.Abs(dragDir.x))
			{
				if(onSwipeY != null)
				{
					onSwipeY.Invoke(dragDir);				
				}
			}
		}
	}

	[System.Serializable]
	public class VectorEvent : UnityEngine.Events.UnityEvent<Vector3>
	{
	}
}
