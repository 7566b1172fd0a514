/*
 * Singleton scene controller whose Update is empty, so it does no per-frame work.
 */
using Gamelogic.Extensions;
using UnityEngine;
using Assets.Scripts.Grid;

namespace SceneController
{
    public class HopoverSceneController : Singleton<HopoverSceneController>
    {

        void Update()
        {

        }
    }
}
