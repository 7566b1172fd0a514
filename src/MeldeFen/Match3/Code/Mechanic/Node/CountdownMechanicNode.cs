/*
 * Holds the countdown token prefab preloaded 20 times, and the timer tick sound clip.
 */
using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class CountdownMechanicNode : MechanicNode<CountdownMechanicNode>
    {
        [PoolIt(Preload = 20)]
        public AbstractToken Token;    

        public AudioClip TimerTick;
    }
}
