/*
 * The base for layered nut tokens. NutLevel counts the shells left, chooses the view spawned from
 * the pool, and is saved and loaded with the level. The token is fixed and joins every neighbour's
 * pop. Each pop peels one shell until, at level 0, a pop adds one to the puzzle target and flies a
 * copy of the nut toward that target. Subclasses change the assets, the maximum level and the
 * target type.
 */
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;
using DG.Tweening;

namespace MeldeFen.Match3.Code.Token
{
    public abstract class AbstractNutToken : AbstractToken, ICanUpdateTarget, ICollectableMechanic
    {
        private int _nutLevel;

        protected AbstractNutToken() { }

        private void OnEnable()
        {
            UpdateForToolbarTileViewEvent += UpdateToolbarTile;
        }

        private void OnDisable()
        {
            UpdateForToolbarTileViewEvent -= UpdateToolbarTile;
        }

        /// <summary>
        /// Clamps to 0..Max, so Nuts needs Max + 1 view entries.
        /// </summary>
        public override void OnShiftPlus()
        {
            NutLevel = Mathf.Clamp(NutLevel + 1, 0, Max);
        }

        public override void OnShiftMinus()
        {
            NutLevel = Mathf.Clamp(NutLevel - 1, 0, Max);
        }

        protected virtual int Max
        {
            get { return 3; }
        }

        private void UpdateToolbarTile()
        {
            UpdateNutView();
        }

        public int NutLevel
        {
            get { return _nutLevel; }
            set
            {
                _nutLevel = value;
                UpdateNutView();
            }
        }

        public override bool IsInteractive
        {
            get { return false; }
        }

        public override bool IsFixed
        {
            get { return true; }
        }

        protected override void OnNeighbourPop(AbstractToken token, System.Collections.Generic.HashSet<AbstractToken> set)
        {
            set.Add(this);
        }

        protected virtual Transform[] Nuts
        {
            get { return NutMechanicNode.Instance.Nuts; }
        }

        /// <summary>
        /// Despawns any nut view held in parts, then spawns Nuts[NutLevel] under this token at z
        /// -0.3 and stores it as part "nut". NutLevel must be a valid index into Nuts.
        /// </summary>
        private void UpdateNutView()
        {
            var pool = Singleton<M3Core>.Instance.Pool;

            if (parts.ContainsKey("nut"))
            {
                pool.Despawn(parts["nut"]);
                parts.Remove("nut");
            }

            if (!parts.ContainsKey("nut"))
            {
                var nut = pool.Spawn(Nuts[NutLevel]);

                nut.parent = transform;
                nut.ResetScale();
                nut.localPosition = new Vector3(0, 0, -0.3f);
                parts.Add("nut", nut);
            }
        }

        public override bool CanBeRemovedByThisPop
        {
            get { return NutLevel <= 0; }
        }

        protected virtual Transform Nut
        {
            get { return NutMechanicNode.Instance.Nut; }
        }

        protected virtual AudioClip NutCrackSound
        {
            get { return NutMechanicNode.Instance.NutCrackSound; }
        }

        /// <summary>
        /// For example, NutLevel 2 needs three OnPop calls: 2 to 1, 1 to 0, and the one at 0 that
        /// counts toward the target.
        /// </summary>
        protected override void OnPop()
        {
            ShowDebrisTween(NutMechanicNode.Instance.WoodDebris);

            if (_nutLevel > 0)
            {
                NutLevel--;
                Core.SoundController.Play(NutCrackSound, 1);
            }
            else
            {
                Core.SoundController.Play(NutMechanicNode.Instance.NutCrackFullSound, 1);

                Core.PuzzleValues.IncTarget(PuzzleTargetType, TokenColor.All, 1);

                Core.SoundController.Play(CellMechanicNode.Instance.SavedBlackieSound, 1);

                // The child named Nut is hidden, and a pooled copy flies from its position for 1.5
                // seconds. OnKill returns the copy to the pool when the tween ends or is killed,
                // and Clear shows the child again.
                var nutTransform = transform.Find("Nut");
                nutTransform.gameObject.SetActive(false);
                var nut = Core.Pool.Spawn(Nut);
                nut.position = nutTransform.position;
                var flightTarget = Core.GetFlightTarget(PuzzleTargetType, TokenColor.All);
                nut.DOMove(flightTarget, 1.5f).OnKill(() =>
                {
                    Core.Pool.Despawn(nut);
                });
            }
        }

        public override JsonArgs GetArgs()
        {
            var args = base.GetArgs();
            args.ints.Add("NutLevel", NutLevel);
            return args;
        }

        protected override void LoadArgsImpl(JsonArgs args)
        {
            // The level is clamped first, so a cleared token at 0 loads as 1 when there are no
            // saved args. When ints is not empty it is expected to hold NutLevel, which then
            // overrides the clamped value unchecked.
            NutLevel = Mathf.Clamp(NutLevel, 1, Max + 1);

            if (args == null || args.ints.IsEmpty())
                return;

            NutLevel = args.ints["NutLevel"];
        }

        public override void Clear()
        {
            base.Clear();
            NutLevel = 0;
            transform.Find("Nut").gameObject.SetActive(true);
        }

        public void UpdateTarget()
        {
            M3EditorUtils.UpdateTarget(PuzzleTargetType);
        }

        public bool CanChangeCollectableNumber
        {
            get { return false; }
        }

        public virtual PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.Nuts; }
        }
    }
}
