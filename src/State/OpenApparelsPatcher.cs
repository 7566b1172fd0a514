/*
 * Applies a one-time unlock to a save. In the tree scene, it checks the first eight apparels in
 * the tree view and unlocks each one whose required level is at or below the save's current puzzle
 * level. It then records an event marker and saves the game.
 */
using System.Collections.Generic;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Storage.Model;
using Tree;
using UnityEngine;
using UnityEngine.SceneManagement;
using Tree.Apparel;
using Assets.Scripts.Domain;
using MeldeFen.TK2DEasyBinding.MonoView;

namespace State
{
    public class OpenApparelsPatcher : MonoBehaviour
    {
        public void ApplyOpenApparelsPatch(JsonSave save)
        {
	        // The marker is added only after a TreeScene run, so a call made in any other scene
	        // leaves the patch pending for a later call.
	        if (save.Events.Contains("open_apparels_patch"))
	        	return;
        	
	        if (SceneManager.GetActiveScene().name == "TreeScene")
	        {
		        var apparels = Singleton<TreeView>.Instance.Apparels.Take(8);
		        var level = save.currentM3Puzzle;
		        
		        var toUnlock = new HashSet<string>();
		        foreach (var apparel in apparels)
		        {
			        // For example, at level 5 an apparel with availableOnLevel 5 unlocks, but one
			        // with 6 does not.
			        if (level >= apparel.GetComponent<ApparelData>().availableOnLevel)
			        {
				        toUnlock.Add(apparel.name);
			        }
		        }

		        foreach (var item in toUnlock)
		        {
			        save.UnlockedApparels.Add(item);
		        }
		        
				save.Events.Add("open_apparels_patch");
				StateHolder.Instance.SaveGame();
	        }
        }
    }
}
