using Assets.MeldeFen.Match3;
using Gamelogic.Extensions;
using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the pooled pieces, effects and sounds shared by every board cell.
    /// </summary>
    public class CellMechanicNode : MechanicNode<CellMechanicNode>
    {
        [PoolIt]
        public Transform[] CellBorders;
        [PoolIt]
        public Transform[] CellRightInCorners;
        [PoolIt]
        public Transform[] CellOutCorners;
        /// <summary>
        /// Preload 100 keeps cells, simple tokens and pops ready before the board is built.
        /// </summary>
        [PoolIt(Preload = 100)]
        public Transform Cell;
        [PoolIt(Preload = 100)]
        public AbstractToken SimpleToken;
        [PoolIt(Preload = 100)]
        public Transform TokenPop;
        [PoolIt(Preload = 10)]
        public Transform BonusFx;
        [PoolIt]
        public Transform Text;
        [PoolIt(Preload = 30)]
        public AbstractToken EmptyToken;
        [PoolIt]
        public Transform ProductiveMark;
        [PoolIt]
        public Transform MovingLock;
        [PoolIt]
        public Transform ColorFixedMark;
        [PoolIt]
        public Transform BombLock;
        public Transform Circle;
        [PoolIt]
        public Transform[] Boosters;

        public AudioClip TokenFall;
        public AudioClip SavedBlackieSound;
        public AudioClip Explosion;
        public AudioClip TokenPopSound;
        public AudioClip StartBoosterAppear;

        /// <summary>
        /// Maps a booster key to its prefab by position, so Boosters must be ordered Bombs,
        /// Rainbow, RainbowBomb; "Bomb5" and "Bomb6" are the bombs of a match of five and of six.
        /// Any other key returns null, and a null key throws.
        /// </summary>
        public Transform GetBoosterByKey(string key)
        {
            if (key.Equals("Bombs"))
            {
                return Boosters[0];
            }
            if (key.Equals("Rainbow"))
            {
                return Boosters[1];
            }
            if (key.Equals("RainbowBomb"))
            {
                return Boosters[2];
            }
            if (key.Equals("Bomb5") || key.Equals("Bomb6"))
            {
                return Singleton<M3Prefabs>.Instance.GetTokenByName("BombMatch" + key.Substring(4)).transform;
            }
            return null;
        }
    }
}
