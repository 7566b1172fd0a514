/*
 * Drives a board panel showing one resource sprite with its amount, plus a hints counter, moving
 * both with DOTween. Open stores the row and an amount getter, slides the block to x -300, binds
 * the sprite and fills the text. UpdateAmountText() later rereads that getter. Close slides the
 * block back to x 80 at the stored row, and Reset or Clear snap it to a row with no animation.
 */
using Assets.Scripts.Input;
using Assets.Scripts.View.Attribute;
using DG.Tweening;
using Gamelogic.Extensions;
using System;
using UnityEngine;

namespace Assets.Scripts.View
{
	[BindingValue("BoardResourcesView")]
	public class BoardResourcesViewHandler : MyViewHandler<BoardResourcesViewHandler>
	{
		public tk2dCameraAnchor Anchor = null;
		public Transform CoinsTarget = null;
		public Transform M3CoinsTarget = null;
		public Transform Hints = null;
		public Transform HintsTarget = null;
		public tk2dTextMesh HintsText = null;
		public Transform BoardResources = null;

		public const int BoardResourcesBlockX = 80;

		/// <summary>
		/// Row from Open, reused by Close so the block leaves at the height it arrived.
		/// </summary>
		int _y;
		Func<Int32> _getAmountFunc;

		protected override System.Linq.Expressions.Expression<Func<object>> propertyExpression
		{
			get { return () => BoardResourcesView.IsVisible; }
		}

		private void Start()
		{
			Anchor.AnchorCamera = Camera.main;
		}

		protected override void OnCreated()
		{
			base.OnCreated();
			gameObject.SetActive(true);
			print("CREATED");
		}

		public override bool OnBackButton()
		{
			return false;
		}

		public override int ZOrder
		{
			get { return -1; }
		}

		public override void Open()
		{
			// Callers must use the overload that supplies a row, sprite and amount getter.
			throw new Exception("Empty Open");
		}

		public void Open(int y, string sprite, Func<Int32> getAmount)
		{
			base.Open();

			_y = y;
			_getAmountFunc = getAmount;

			// Finishing any running tween first keeps a pending Close from fighting this move.
			BoardResources.DOComplete();
			BoardResources.DOLocalMove(new Vector3(-300, _y, BoardResources.localPosition.z), 0.3f);

			binding.SetSprite(() => BoardResourcesView.Sprite, sprite);

			UpdateAmountText(_getAmountFunc);
		}

		public void ShowHints()
		{
			HintsText.text = save.hints.ToString();

			Hints.DOComplete();
			Hints.DOLocalMoveX(-380, 0.3f);

		}

		public void UpdateAmountText()
		{
			// Before any getter has been stored, the text is left unchanged.
			if (_getAmountFunc == null)
			{
				return;
			}

			binding.SetText(() => BoardResourcesView.Amount, _getAmountFunc.Invoke().ToString());
		}

		public void UpdateAmountText(Func<Int32> getAmount)
		{
			_getAmountFunc = getAmount;
			
			// There is no null check here, so a null getter throws.
			binding.SetText(() => BoardResourcesView.Amount, _getAmountFunc.Invoke().ToString());
		}

		public void Reset(float y = 630)
		{
			BoardResources.localPosition = new Vector3(BoardResourcesBlockX, y, -16);
			Hints.ResetLocalPosition();
		}

		public override void Close()
		{
			Close(0);
		}

		public void Close(float delay)
		{
			BoardResources.DOLocalMove(new Vector3(BoardResourcesBlockX, _y, -16), 0.3f).SetDelay(delay);
		}

		public void CloseHints(float delay)
		{
			Hints.DOLocalMoveX(0, 0.3f).SetDelay(delay);
		}

		/// <summary>
		/// Очищает доску ресурсов
		/// </summary>
		public void Clear()
		{
			// Running tweens are finished, then the block snaps to x 80, y 450, z -16.
			BoardResources.DOComplete(true);
			Reset(450);
		}
	}
}
