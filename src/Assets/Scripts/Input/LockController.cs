/*
 * Exposes a text mesh field, buttonText, for assignment in the Unity inspector.
 */
using UnityEngine;
using PathologicalGames;
using Fx;

namespace Assets.Scripts.Input
{
    public class LockController : MonoBehaviour
    {
        public tk2dTextMesh buttonText;
    }
}
