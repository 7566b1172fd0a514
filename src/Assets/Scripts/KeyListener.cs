using System.Linq;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The back key: Escape goes to the open views from the highest ZOrder down, until one of
    /// them takes it.
    /// </summary>
    public class KeyListener : AbstractLazySingleton<KeyListener>
    {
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
