/*
 * Shows modal messages with one or two buttons and keeps covered messages on a stack, so they come
 * back when a newer one closes. Every Open overload ends in Open(MessageViewParams), which saves
 * the message on screen, binds text, colors, sprite and click handlers, and shakes the view in.
 * Close can run the first button's action, shrinks the view, and then reopens the message pushed
 * last. Each button handler closes the view before running its action and clears the action
 * afterwards.
 */
using Assets.MeldeFen.Common;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.View.Attribute;
using Assets.Scripts.View.Handler;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View
{
    public class MessageView
    {
        public static object IsVisible;

        public static object Click;
        public static object ClickText;
        public static object Click1;
        public static object Click1Text;
        public static object Back;

        public static object Text;
        public static object HasPriceText;
        public static object HasTextAndPrice;
        public static object ClickColor;
        public static object Has2Buttons;
        public static object PriceIconSprite;
    }

    public class MessageViewParams
    {
        public string Text;
        public bool HasTextAndPrice;
        /// <summary>
        /// Normally one or two entries; Open replaces a null array with a single default button.
        /// </summary>
        public ButtonValues[] Values;
        /// <summary>
        /// When true, dismissing through the back button or the Back element also runs the first
        /// button's action.
        /// </summary>
        public bool DoButton1OnClose;
    }

    [BindingValue("MessageView")]
    public class MessageViewHandler : MyViewHandler<MessageViewHandler>
    {

        /// <summary>
        /// The message now on screen; it is pushed onto _stack if another message opens over it.
        /// </summary>
        private MessageViewParams _params;
        /// <summary>
        /// Covered messages, newest on top, reopened one at a time as each close animation ends.
        /// </summary>
        private System.Collections.Generic.Stack<MessageViewParams> _stack = new System.Collections.Generic.Stack<MessageViewParams>();

        protected override System.Linq.Expressions.Expression<System.Func<object>> propertyExpression
        {
            get { return () => MessageView.IsVisible; }
        }

        public override bool OnBackButton()
        {
            Close(true);
            return true;
        }

        public override int ZOrder
        {
            get { return 2; }
        }

        public void Open(string text, System.Action action, bool hasPriceText = false, bool hasTextAndPrice = false)
        {
            // Wraps a single white OK button, so Has2Buttons ends up hidden.
            Open(text, hasTextAndPrice, new ButtonValues[]{new ButtonValues
                {
                    hasPriceText = hasPriceText, 
                    action = action, 
                    color = Color.white, 
                    text = "OK"
                }});
        }

        public void Open(string text, bool hasTextAndPrice, ButtonValues[] values, bool doButton1OnClose = false)
        {
            Open(new MessageViewParams() { Text = text, HasTextAndPrice = hasTextAndPrice, Values = values, DoButton1OnClose = doButton1OnClose });
        }

        public void Open(MessageViewParams viewParams)
        {
            // Finishes any running tween at once, such as a close scale, so a closing message is
            // closed (not pushed) and the shake does not start from a half-shrunk transform.
            transform.DOComplete(true);
            // Only a message still visible is saved. For example, with A shown, opening B pushes
            // A, and closing B reopens A from the stack.
            if (gameObject.activeSelf)
            {
                _stack.Push(_params);
            }
            _params = viewParams;
            if (_params.Values == null)
            {
                // Ensures Values[0] exists for the first-button bindings below.
                _params.Values = new[]{new ButtonValues() };
            }
            base.Open();
            Constants.ShakeScale(1f, gameObject.transform);
            binding.SetText(() => MessageView.Text, _params.Text);
            binding.SetVisible(() => MessageView.HasTextAndPrice, _params.HasTextAndPrice);
            binding.SetOnClick(() => MessageView.Back, () =>
            {
                Close(true);
            });

            // Shown only for exactly two entries, while the second button is bound whenever there
            // is more than one; any entry past the second is ignored.
            binding.SetVisible(() => MessageView.Has2Buttons, _params.Values.Length == 2);

            var btn1 = _params.Values[0];
            binding.SetVisible(() => MessageView.HasPriceText, btn1.hasPriceText);
            binding.SetColor(() => MessageView.ClickColor, btn1.color);
            binding.SetOnClick(() => MessageView.Click, () =>
            {
                // Closes first, so a message that the action opens is shown, not closed.
                Close();
                if (btn1.action != null)
                {
                    btn1.action();
                }
                // Clearing the captured action means a repeat click on this binding runs nothing.
                btn1.action = null;
            });

            binding.SetText(() => MessageView.ClickText, btn1.text);
            binding.SetSprite(() => MessageView.PriceIconSprite, btn1.priceIconSprite);

            if (_params.Values.Length > 1)
            {
                var btn2 = _params.Values[1];
                binding.SetOnClick(() => MessageView.Click1, () =>
                {
                    Close();
                    if (btn2.action != null)
                    {
                        btn2.action();
                    }
                    btn2.action = null;
                });
                binding.SetText(() => MessageView.Click1Text, btn2.text);
            }
        }

        private void Close(bool callEvent = false)
        {
            // Only the back paths pass true; the button handlers call Close() without it, since
            // they run their own action.
            if (callEvent && _params.DoButton1OnClose && _params.Values.Length > 0 && _params.Values[0].action != null)
            {
                _params.Values[0].action();
                _params.Values[0].action = null;
            }
            // Shrinks to 0.1 over 0.3 s, then pops the stack. A message pushed before this
            // finishes will reopen when it does. A close already running is dropped, so the
            // stack pops once.
            gameObject.transform.DOKill();
            gameObject.transform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.3f).OnComplete(() =>
            {
                base.Close();
                if (_stack.Count > 0)
                {
                    Open(_stack.Pop());
                }
            });
        }
    }
}
