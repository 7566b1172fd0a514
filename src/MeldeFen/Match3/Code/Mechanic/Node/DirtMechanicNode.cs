/*
 * Singleton node holding the pooled dirt prefab that randomly dirties newly added top tokens. For
 * each new SimpleToken of the first CollectTokens target's color, it picks Dirt level 0 or 1 with
 * RandomUtils.Random, using weights from GetDirtWeight: 10 for level 0 and the level's "freq"
 * value for level 1. A frequency of 0 turns this off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Utils;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions.Singleton;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
	public class DirtMechanicNode : MechanicNode<DirtMechanicNode>
	{
        [PoolIt(Preload = 10)]
        public Transform Dirt;

		private void OnEnable()
		{
			M3Core.Instance.TopTokenAddedEvent += TryAddDirt;
		}

		private void OnDisable()
		{
			M3Core.Instance.TopTokenAddedEvent -= TryAddDirt;
		}
		private static void TryAddDirt(string tokenName, AbstractToken newToken)
        {
		    int f = M3Core.Instance.GetMechanicValue("Dirt", "freq");
            // A zero frequency means no dirt, so no target lookup or roll happens.
            if (f == 0) return;

		    // Only the first CollectTokens target is used, and its color decides which tokens can
		    // get dirt.
		    PuzzleTargetInst collectTokensTarget = M3Core.Instance.targets.FirstOrDefault(t => t.Type == PuzzleTargetType.CollectTokens);
		    if (collectTokensTarget == null)
		    {
		        Debug.LogWarning("No collectTokensTarget");
		        return;
		    }
		    
			if (tokenName.Equals("SimpleToken") && collectTokensTarget.tokenColor == newToken.Color)
			{
				newToken["Dirt"] = RandomUtils.Random(MechanicLevels, GetDirtWeight);
			}
		}

		private static readonly List<int> MechanicLevels = new List<int>{0, 1};

		/// <summary>
		/// Reads the frequency on each call, so it follows the current level settings.
		/// </summary>
		private static int GetDirtWeight(int mechanicLevel)
		{
            int f = M3Core.Instance.GetMechanicValue("Dirt", "freq");
            switch (mechanicLevel)
            {
			    case 0: 
				    return 10;
			    case 1:
				    return f;
			    default:
				    // Only 0 and 1 are in MechanicLevels, so other levels never reach here from
				    // TryAddDirt.
				    throw new ArgumentOutOfRangeException("mechanicLevel");
            }
		}
	}
}
