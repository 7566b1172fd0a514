using System.Collections.Generic;
using Fx;
using Gamelogic.Extensions;
using UnityEngine;

namespace Tree
{
    /// <summary>
    /// The tree scene's root: the apparels on offer and the blackies living in the tree. Other
    /// scenes are loaded through it.
    /// </summary>
    public class TreeView : Singleton<TreeView>
    {
        /// <summary>
        /// While set, the tree's buttons start nothing.
        /// </summary>
        public static bool IsLocked;

        public GameObject[] Apparels = new GameObject[0];
        public List<GameObject> Blackies = new List<GameObject>();

        public static void LoadScene(string sceneName)
        {
            Fader.Instance.LoadScene(sceneName);
        }
    }
}
