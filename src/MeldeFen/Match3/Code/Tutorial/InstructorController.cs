/*
 * Drives the tutorial instructor's speech and portrait. SetText looks up a localized string under
 * the "Learn/" prefix, the Set methods swap the tk2d sprite by name, and SetPosition moves the
 * instructor locally.
 */
using Gamelogic.Extensions;
using TMPro;
using UnityEngine;

namespace MeldeFen.Match3.Code.Tutorial {
    public class InstructorController : MonoBehaviour
    {
        public TextMeshPro TextMesh;
        public tk2dBaseSprite Sprite;

        public void SetText(string key)
        {
            TextMesh.text = string.Empty;
            // For example, the key "swap" is looked up as "Learn/swap".
            TextMesh.text = Singleton<M3Core>.Instance.LocalizationProvider.Get("Learn/" + key);
        }

        private void SetSprite(string spriteName)
        { 
            Sprite.SetSprite(spriteName);
        }

        public void SetDefault()
        {
            SetSprite("Instructor");
        }

        public void SetWinking()
        {
            SetSprite("InstructorWinking");
        }

        public void SetWorried()
        {
            SetSprite("InstructorWorried");
        }

        public void SetPenguin()
        {
            SetSprite("Penguin");
        }

        public void SetPosition(Vector3 pos)
        {
            transform.localPosition = pos;
        }
    }
}
