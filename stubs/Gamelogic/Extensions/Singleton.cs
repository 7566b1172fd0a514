// Stand-in for the extensions library's Singleton (Gamelogic.Extensions): written from the project's callers.
using UnityEngine;

namespace Gamelogic.Extensions
{
    /// <summary>
    /// A component of which the scene holds one instance. Instance finds it in the scene the first
    /// time it is asked for, and again whenever the cached one has been destroyed; it is null when
    /// the scene holds none.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                // The cast makes the comparison use Unity's null, which a destroyed object equals.
                if ((Object)instance == null)
                {
                    instance = FindObjectOfType<T>();
                }

                return instance;
            }
        }
    }
}
