/*
 * Holds the classic match-three prefabs, effects and sounds, most of them marked PoolIt, and
 * scrolls the plasma material's texture vertically every frame.
 */
using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class ClassicM3MechanicNode : MechanicNode<ClassicM3MechanicNode>
    {
        public Material PlasmaMaterial;
        [PoolIt(Preload = 20)]
        public Transform Plasma;
        [PoolIt]
        public AbstractToken RainbowToken;
        [PoolIt(Preload = 10)]
        public AbstractToken BombMatch4;
        [PoolIt]
        public AbstractToken BombMatch5;
        [PoolIt]
        public AbstractToken BombMatch6;
        [PoolIt]
        public AbstractToken BombMatch7;
        [PoolIt(Preload = 20)]
        public Transform CrystalEnergySphere;
        [PoolIt(Preload = 10)]
        public Transform[] BlowFxs;
        [PoolIt(Preload = 20)]
        public Transform RayPoint;

        public AudioClip AddRainbowSound;
        public AudioClip RainbowFxSound;
        public AudioClip CreateBonusSound;
        
        /// <summary>
        /// Unity calls this once per frame while the component is enabled.
        /// </summary>
        private void Update()
        {
            UpdatePlasmaOffset();
        }

        private void UpdatePlasmaOffset()
        {            
            Vector2 tempOffset = PlasmaMaterial.mainTextureOffset;
            // The offset rises one texture height per second and the modulo wraps it into 0..1.
            // For example, at 60 fps y rises about 0.0167 per frame, so 0.99 wraps to about
            // 0.0067.
            tempOffset.y = (tempOffset.y + Time.deltaTime * 1) % 1;
            PlasmaMaterial.mainTextureOffset = tempOffset;
        }

    }
}
