/*
 * Grants booster products by raising counts in the saved Boosters dictionary, then saving. A
 * subclass names one key through Key or several through Keys, and Keys wins when not empty; for
 * example, DLSRainbowBombs adds one Rainbow and one Bombs.
 */
using System.Collections.Generic;
using Gamelogic.Extensions.Algorithms;
using MeldeFen.TK2DEasyBinding.MonoView;

namespace View.M3.DLS {
    public abstract class DLSBooster : DLSProduct {
        protected abstract string Key { get; }

        protected virtual List<string> Keys { get { return EmptyList; } }

        private static readonly List<string> EmptyList = new List<string>();

        public override void Aquire() {
            var boosters = State.StateHolder.Instance.Save.Boosters;
            if (!Keys.IsEmpty()) {
                foreach (var key in Keys) {
                    // Missing keys start at 0, so the first grant leaves a count of 1.
                    if (!boosters.ContainsKey(key))
                        boosters[key] = 0;
                    boosters[key]++;
                }
            } else {
                if (!boosters.ContainsKey(Key))
                    boosters[Key] = 0;
                boosters[Key]++;
            }
            
            State.StateHolder.Instance.SaveGame();
        }
    }
}
