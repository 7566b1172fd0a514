/*
 * Gives lazy static access to the scene's component of type T. It is found by a scene search on
 * first use and cached in a static field, one per T.
 */
using UnityEngine;

namespace Assets.TK2DEasyBinding.Core
{
    public class EasySingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected static T instance;
        public static T Instance
        {
            get
            {
                if (EasySingleton<T>.instance == null)
                {
                    EasySingleton<T>.instance = (T)FindObjectOfType(typeof(T));
                    // When no instance exists, an error is logged and null is returned. The cache
                    // stays null, so the next access searches again.
                    if (EasySingleton<T>.instance == null)
                    {
                        Debug.LogError("An instance of " + typeof(T) +
                           " is needed in the scene, but there is none.");
                    }
                }
                return EasySingleton<T>.instance;
            }
        }
    }
}
