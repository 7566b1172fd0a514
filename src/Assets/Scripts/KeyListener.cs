using System;
using System.Collections.Generic;
using System.Linq;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The back key: Escape goes first to the listeners, which add what they closed, then to the
    /// open views from the highest ZOrder down, until one of them takes it.
    /// </summary>
    public class KeyListener : AbstractLazySingleton<KeyListener>
    {
        public event Action<List<object>> EscapeButtonEvent;

        protected override void Setup()
        {
            DontDestroyOnLoad(gameObject);
        }

        private void Update()
        {
            if (!UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }
            var closed = new List<object>();
            if (EscapeButtonEvent != null) EscapeButtonEvent(closed);
            if (closed.Count > 0)
            {
                return;
            }
            var views = FindObjectsOfType<MonoAchetype>().Where(view => view.gameObject.activeSelf && view.GetType().GetProperty("ZOrder") != null);
            foreach (var view in views.OrderByDescending(view => (int) view.GetType().GetProperty("ZOrder").GetValue(view)))
            {
                if (view.OnBackButton())
                {
                    return;
                }
            }
        }
    }
}
