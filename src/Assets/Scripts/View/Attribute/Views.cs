/*
 * Returns the shared instance of a view type T by reading AbstractMonoView<T>.Instance, which may
 * create it; Init does nothing.
 */
using System;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine;

namespace Assets.Scripts.View.Attribute {
    public static class Views {
        public static T Get<T>() where T : MonoAchetype {
            return AbstractMonoView<T>.Instance;
        }

        public static void Init() {
        }
    }
}
