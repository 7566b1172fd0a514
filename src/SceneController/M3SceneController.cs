using Gamelogic.Extensions;
using UnityEngine;

namespace SceneController
{
    /// <summary>
    /// Scene singleton with no startup or per-frame behaviour.
    /// </summary>
    public class M3SceneController : Singleton<M3SceneController>
    {

        void Start()
        {
        }

        void Update()
        {

        }
    }
}
