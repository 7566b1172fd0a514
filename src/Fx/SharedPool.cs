/*
 * A persistent holder for the SharedPool prefab. Pool looks up the spawn pool registered under the
 * same name in PoolManager. Setup needs no extra step.
 */
using UnityEngine;
using PathologicalGames;
using MeldeFen.TK2DEasyBinding.MonoView;
using Assets.Scripts.Fx;
using Assets.Scripts.View;

namespace Fx
{
    public class SharedPool : AbstractHolder<SharedPool>
    {
        protected override void OnSetupDone()
        {
            
        }

        protected override string ViewName
        {
            get { return "SharedPool"; }
        }

        public SpawnPool Pool {
            get { return PathologicalGames.PoolManager.Pools["SharedPool"]; }
        }
    }
}
