/*
 * Receives mouse down, move and up events as world positions, plus argument-free Update and Clear
 * calls.
 */
using UnityEngine;

namespace Assets.Scripts.Input {
    public interface IMouseHandler {
        void OnMouseDown(Vector3 worldPosition);
        void OnMouseMove(Vector3 worldPosition);
        void OnMouseUp(Vector3 worldPosition);
        void Update();
        void Clear();
    }
}
