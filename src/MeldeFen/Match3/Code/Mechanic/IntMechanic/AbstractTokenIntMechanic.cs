/*
 * Base for integer mechanics attached to a token, loading the level from args.ints under the key
 * plus Level. CoverPop takes one level off per hit, or all of them on a tractor pop, and queues
 * the token for a pop attempt once the level reaches zero.
 */
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public abstract class AbstractTokenIntMechanic : AbstractIntMechanic
    {
        protected readonly AbstractToken Token;

        protected AbstractTokenIntMechanic(AbstractToken token)
        {
            Token = token;
        }

        protected bool CoverPop(AudioClip sound, Transform debrisPrefab)
        {
            // With no level left the method returns true at once, with no sound or debris.
            if (IntValue <= 0)
            {
                return true;
            }

            var core = Singleton<M3Core>.Instance;
            core.SoundController.Play(sound, 1f);
            Hit();
            Token.ShowDebrisTween(debrisPrefab);
            if (IntValue == 0)
            {
                core.GoingToPopAttempt.Add(Token);
            }
            // Otherwise returns true only for a tractor pop, which has already drained every level
            // in Hit.
            return Token.PopContext.byTractor;
        }

        protected override void LoadArgsInternal(JsonArgs args)
        {
            var key = MechanicKey + "Level";
            // A missing key keeps the current value; LoadArgs refreshes the view afterwards.
            if (args.ints.ContainsKey(key))
            {
                _intValue = args.ints[key];
            }
        }

        protected void Hit()
        {
            IntValue--;
            if (!Token.PopContext.byTractor)
            {
                return;
            }

            while (IntValue > 0)
            {
                IntValue--;
            }
        }
    }
}
