/*
 * Keeps a layered snow cover on a token as an integer level, draws the matching snow sprite, and
 * keeps the snow borders of this token and the tokens around it in step. The constructor
 * subscribes UpdateVisual to the token's visual-position event, and Clear unsubscribes it, so
 * Clear must run before the mechanic is dropped or the token keeps calling into it. A pop with
 * snow present plays the crack sound, calls Hit, shows debris, and then redraws borders on this
 * token and its neighbours. Neighbours are reached through M3Core's token map and their own
 * SnowIntMechanic.
 */
using MeldeFen.Match3.Code.Mechanic.Borders;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using JetBrains.Annotations;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public sealed class SnowIntMechanic : AbstractTokenIntMechanic
    {
        public SnowIntMechanic(AbstractToken token) : base(token)
        {
            _snowBordersHandler = new SnowBordersHandler(token);
            token.VisualPositionChangedEvent += UpdateVisual;
        }
        
        public override string MechanicKey => "Snow";
        
        protected override void UpdateMechanicView()
        {
            UpdateSnowView();
        }

        public override void Clear()
        {
            base.Clear();
            UpdateSnowBorders();

            Token.VisualPositionChangedEvent -= UpdateVisual;
        }

        public override void Toggle()
        {
            // The level cycles through 0..3, and a SnowToken is never allowed to drop to 0: from
            // 3, val becomes 0 and is clamped to 1, so a SnowToken steps 1,2,3,1 while other
            // tokens step 0,1,2,3,0.
            var val = (IntValue + 1) % 4;
            IntValue = (IsSnowToken ? Mathf.Clamp(val, 1, int.MaxValue) : val);
            M3Core.Instance.UIController.OnChange();
        }

        private bool IsSnowToken => Token as SnowToken != null;

        private readonly SnowBordersHandler _snowBordersHandler;

        public override bool OnPop()
        {
            // A token without snow lets the pop through untouched.
            if (IntValue <= 0) return true;
            M3Core.Instance.SoundController.Play(SnowMechanicNode.Instance.SnowCrack);
            Hit();
            Token.ShowDebrisTween(SnowMechanicNode.Instance.DebrisSnow);
            UpdateSnowBorders();
            // The update is forced because the hit may have left IntValue at 0, and the unforced
            // path skips all work at zero, which would leave neighbours drawing borders against
            // snow that is gone.
            UpdateSnowBordersAround(true);

            // Reports the pop as complete only if no snow is left after the hit.
            return IntValue == 0;
        }

        public override int ContainerLevel()
        {
            return _intValue;
        }

        private void UpdateSnowBordersAround(bool force = false)
        {
            UpdateSnowBordersAround(Token.Point, force);
        }

        /// <summary>
        /// Unless forced, a token with no snow does nothing here. For each index i it looks up the
        /// token at p + directions[i] and the one at p + directions[i] + directions[i+1], wrapping
        /// 3 back to 0. A missing position leaves the out value null, and UpdateSnowBordersOf
        /// ignores it.
        /// </summary>
        private void UpdateSnowBordersAround(RectPoint p, bool force = false)
        {
            if (!force && IntValue == 0) return;
            var m3 = M3Core.Instance;
            var dirs = AbstractToken.directions;
            for (var i = 0; i < 4; ++i)
            {
                AbstractToken t1;
                m3.tokens.TryGetValue(p + dirs[i], out t1);
                AbstractToken t2;
                m3.tokens.TryGetValue(p + dirs[i] + dirs[(i + 1) % 4], out t2);

                UpdateSnowBordersOf(t1);
                UpdateSnowBordersOf(t2);
            }
        }

        private static void UpdateSnowBordersOf([CanBeNull] AbstractToken t)
        {
            // Tokens without snow, or still moving, keep their current borders.
            if (t == null || t["Snow"] <= 0 || t.IsMoving) return;
            t.GetMechanic<SnowIntMechanic>("Snow").UpdateSnowBorders();
        }

        private void UpdateSnowBorders()
        {
            _snowBordersHandler.UpdateBorders();
        }

        /// <summary>
        /// Only the first entry of points is used, and that path is not forced, so it does nothing
        /// while this token has no snow.
        /// </summary>
        private void UpdateVisual(bool isUpdateSelf, bool isUpdateAround, [CanBeNull] RectPoint[] points)
        {
            if(isUpdateSelf) UpdateSnowBorders();
            if(isUpdateAround) UpdateSnowBordersAround();
            if(points != null) UpdateSnowBordersAround(points[0]);
        }

        #region [---VIEW---]

        public void UpdateSnowView()
        {
            // A SnowToken without a blackie uses the Snows set just in front of the token (z
            // -0.0003); every other case uses SnowsBanks at z -0.3.
            if (IsEmptySnow)
            {
                UpdateSnowPart(SnowMechanicNode.Instance.Snows, -0.0003f);
            }
            else
            {
                UpdateSnowPart(SnowMechanicNode.Instance.SnowsBanks, -0.3f);
            }
        }

        private bool IsEmptySnow
        {
            get
            {
                var token = Token as SnowToken;
                return token != null && !token.HasBlackie;
            }
        }

        private void UpdateSnowPart([NotNull] Transform[] prefabs, float z)
        {
            var token = Token;
            var parts = token.parts;
            var pool = M3Core.Instance.Pool;

            // Any existing snow part is always despawned first, so a level change swaps the prefab
            // instead of keeping the old one.
            if (parts.ContainsKey("snow"))
            {
                pool.Despawn(parts["snow"]);
                parts.Remove("snow");
            }

            if (token["Snow"] > 0 && !parts.ContainsKey("snow"))
            {
                // The prefab index is level minus one, so level 2 spawns prefabs[1]; the array
                // needs an entry for each level up to 3, the highest Toggle produces.
                var snow = pool.Spawn(prefabs[token["Snow"] - 1]);
                snow.parent = token.transform;
                snow.ResetScale();
                snow.localPosition = new Vector3(0.0f, 0.0f, z);
                parts.Add("snow", snow);
            }
        }

        #endregion
    }
}
