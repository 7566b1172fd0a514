using Gamelogic.Extensions;
using UnityEngine;
using Grid;
using Assets.Scripts.Grid;
using Assets.Scripts.Constants;

namespace SceneController
{
    /// <summary>
    /// Scene singleton with no per-frame behaviour.
    /// </summary>
    public class HopoverSceneController : Singleton<HopoverSceneController>
    {

        void Update()
        {

        }
    }
}
