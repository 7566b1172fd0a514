/*
 * Shows a text input with a confirm and a close button by toggling the child "Body"; Open stores a
 * callback, a confirm click runs it and then hides the body, and close only hides it.
 */
using System;
using Gamelogic.Extensions;
using UnityEngine;


namespace MeldeFen.Match3.Code.Mock {

	public class SimpleDialog : Singleton<SimpleDialog> {
		public			tk2dUITextInput TextInput;
		public			tk2dUIItem		Button, ButtonClose;
		private			Transform		_body;
		private			Action			_onClick;
		/// <summary>
		/// Reads _body, which Awake sets, so it works only after Awake has run.
		/// </summary>
		public	bool	IsVisible => _body.gameObject.activeSelf;

		private void Awake() {
			_body = transform.Find("Body");
		}

		private void OnEnable() {
			Button.OnClick += OnClick;
			ButtonClose.OnClick += Close;
		}

		private void OnDisable() {
			Button.OnClick -= OnClick;
			ButtonClose.OnClick -= Close;
		}

		private void OnClick() {
			if (_onClick != null) {
				_onClick();
			}
			Close();
		}

		public void Open(string text, Action onClick) {
			_onClick = onClick;
			_body.gameObject.SetActive(true);
			TextInput.Text = text;
		}

		private void Close() {
			_body.gameObject.SetActive(false);
		}
	}
}
