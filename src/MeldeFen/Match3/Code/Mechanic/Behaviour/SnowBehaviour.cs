/*
 * Subscribes a handler to the core's move-completed event while the component is enabled and
 * removes it when disabled, so the subscription follows the component's active state.
 */
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Behaviour
{
    public class SnowBehaviour : MonoBehaviour
    {
        private void OnEnable()
        {
            Singleton<M3Core>.Instance.MoveCompletedEvent += OnMoveCompleted;
        }

        private void OnDisable()
        {
            Singleton<M3Core>.Instance.MoveCompletedEvent -= OnMoveCompleted;
        }

        private void OnMoveCompleted(string source)
        {
        }
    }
}
