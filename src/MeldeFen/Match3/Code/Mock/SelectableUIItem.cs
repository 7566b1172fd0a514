/*
 * Marks a UI item as the one selected item in M3UIController by showing the renderer under its
 * child "0,0", and clears that mark when M3Core raises CellSelectedInEditor.
 */
using System;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using UnityEngine;


namespace MeldeFen.Match3.Code.Mock {


	public class SelectableUIItem : MonoBehaviour {

		public Action<int> ChangeValue;

		private void OnEnable() {
			Singleton<M3Core>.Instance.CellSelectedInEditor += UnSelect;
		}

		private void OnDisable() {
			// Skips unsubscribing when no M3Core object is found in the scene.
			if (FindObjectOfType(typeof(M3Core)) == null) {
				return;
			}
			Singleton<M3Core>.Instance.CellSelectedInEditor -= UnSelect;
		}

		public void Select() {
			if (Singleton<M3UIController>.Instance.SelectedUIItem != null) {
				// Selecting the item that is already selected turns it off: it is unselected and
				// the method returns without selecting it again.
				var wasSelected = Singleton<M3UIController>.Instance.SelectedUIItem == this;
				Singleton<M3UIController>.Instance.SelectedUIItem.UnSelect();
				if (wasSelected) return;
			}
			var view = transform.Find("0,0");
			view.GetComponentInChildren<MeshRenderer>(true).enabled = true;
			Singleton<M3UIController>.Instance.SelectedUIItem = this;
		}

		public void UnSelect() {
			var view = transform.Find("0,0");
			view.GetComponentInChildren<MeshRenderer>(true).enabled = false;
			Singleton<M3UIController>.Instance.SelectedUIItem = null;
		}
	}
}
