using System;
using UnityEngine.UI;

namespace Assets.TK2DEasyBinding.Bindings
{
    public class UnityUIOnClickBinding : tk2dBinding
    {

        /// <summary>
        /// Shared by every click binding, so one hook runs before each bound button action.
        /// </summary>
        public static Action onClickOptional = null;
        private Button button;
        private Action currentValue;

        public override void Init()
        {
            button = GetComponent<Button>();
        }

        public override void Set(object value)
        {
            Set((Action)value);
        }

        public override object Value()
        {
            return currentValue;
        }

        /// <summary>
        /// Removing listeners first keeps only the latest action wired; otherwise each Set would
        /// add another call per click. Null removes the action.
        /// </summary>
        public void Set(Action action)
        {
            button.onClick.RemoveAllListeners();
            if (action != null)
                button.onClick.AddListener(() => {
                    if (onClickOptional != null) onClickOptional();
                    action();
                });
            currentValue = action;
        }
    }
}
