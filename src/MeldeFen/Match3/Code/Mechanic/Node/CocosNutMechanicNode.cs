using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class CocosNutMechanicNode : MechanicNode<CocosNutMechanicNode>
    {
        // для запасного токена
        [PoolIt]
        public AbstractToken Token;

        /// <summary>
        /// Fifteen instances of each nut icon are preloaded into the pool.
        /// </summary>
        [PoolIt(Preload = 15)]
        // случайная иконка ореха в ячейке
        public Transform[] Nuts;

        // конкретный орех для тумблера
        [PoolIt]
        public Transform Nut;
        public AudioClip NutCrackSound;
    }
}
