/*
 * A fixed, bomb-immune colored token fills a counter each time a token of its own color pops. When
 * the counter is full, the token is queued for activation and clears every cell in one of four
 * directions. While enabled it listens to the core's pop event. OnColorTokenPopped raises Value,
 * which moves a slider and refreshes the "Value/MaxValue" text, and on reaching MaxValue it adds
 * the token to Core.ReadyToActivateTokens. Activate removes the token from the model, pops the
 * cells found by walking MainDirectionCells from its own cell, and tweens its transform out along
 * that line.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Token;
using MeldeFen.TK2DEasyBinding;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Token
{
    public class ColoredTractorToken : AbstractColorToken, IActivatableMechanic, IRotatable, ICanChangeContent
    {
        /// <summary>
        /// Sprite suffix for each rotation 0..3; indexes 1 and 3 share "Horizontal", so both side
        /// directions use the same sprite name, e.g. rotation 2 gives Color + "_Down".
        /// </summary>
        private readonly string[] DirectionNames = {"Up", "Horizontal", "Down", "Horizontal"};
        public tk2dTextMesh Text;
        private int _maxValue = 10;

        public int MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                UpdateText();
            }
        }

        private int _value;

        public SliderTk2D SliderTk2D;
        public Transform[] SpherePositions;
        private Tweener _sliderTween;

        public int Value
        {
            get { return _value; }
            set
            {
                var previousValue = _value;
                _value = value;
                // Progress is a float fraction, e.g. Value 3 with MaxValue 10 gives 0.3.
                var progress = (float) _value / (float) MaxValue;
                // A drop in value snaps the slider at once. A rise first completes and kills any
                // running tween, then animates over 0.5 seconds.
                if (value < previousValue)
                    SliderTk2D.Progress = progress;
                else
                {
                    if (_sliderTween != null)
                        _sliderTween.Kill(true);
                    _sliderTween = DOTween.To(() => SliderTk2D.Progress, newValue => SliderTk2D.Progress = newValue,
                        progress, 0.5f);
                    // Clearing the field when the tween dies stops a later call from killing a
                    // tween that has already finished.
                    _sliderTween.OnKill(() => _sliderTween = null);
                }
            }
        }

        private int _rotation;
        public GameObject[] Directions;

        public override bool IsFixed
        {
            get { return true; }
        }

        public override bool IsImmuneToBombs
        {
            get { return true; }
        }

        public override bool IsInteractive
        {
            get { return false; }
        }

        private void OnEnable()
        {
            Singleton<M3Core>.Instance.ColorTokenPoppedEvent += OnColorTokenPopped;
        }

        private void OnDisable()
        {
            Singleton<M3Core>.Instance.ColorTokenPoppedEvent -= OnColorTokenPopped;
        }

        /// <summary>
        /// Only pops of this token's color count. Once full, the counter stops, so the token is
        /// added to ReadyToActivateTokens just once per fill.
        /// </summary>
        private void OnColorTokenPopped(AbstractToken token)
        {
            if (token.Color != Color)
                return;
            if (Value >= MaxValue)
                return;
            Value = Mathf.Clamp(Value + 1, 0, MaxValue);
            UpdateText();
            if (Value >= MaxValue)
                Core.ReadyToActivateTokens.Add(this);
        }

        public override bool CanBeRemovedByThisPop
        {
            get { return false; }
        }

        private void UpdateText()
        {
            Text.text = Value + "/" + MaxValue;
        }

        /// <summary>
        /// Rotation picks which direction child supplies the sprite. Z offset grows with row, e.g.
        /// Y 5 gives 0.005.
        /// </summary>
        protected override void UpdateSpriteColor()
        {
            var activeObj = Directions[_rotation];
            sprite = activeObj.GetComponent<tk2dSprite>();
            sprite.SetSprite(Color + "_" + DirectionNames[_rotation]);
            sprite.transform.SetLocalZ(Point.Y * 0.001f);

            // The slider is reparented to the sphere anchor for the current rotation and centred
            // there.
            SliderTk2D.transform.parent = SpherePositions[_rotation];
            SliderTk2D.transform.ResetLocalPosition();
            SliderTk2D.Top.SetSprite(Color + "_FillerTop");
            SliderTk2D.SpritesToCull[0].SetSprite(Color + "_Filler");
        }

        /// <summary>
        /// Resets to a random color, an empty counter and rotation 0. Because Value falls to 0, the
        /// slider snaps rather than tweens.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            Color = AbstractColorToken.RandomColor();
            Value = 0;
            Rotation = 0;
            UpdateText();
        }

        /// <summary>
        /// A missing or zero color keeps the current color. A missing or zero maxValue keeps the
        /// previous maximum (10 by default).
        /// </summary>
        protected override void LoadArgsImpl(Assets.Scripts.Json.JsonArgs args)
        {
            if (args == null || args.ints.IsEmpty())
                return;

            var color = 0;
            args.ints.TryGetValue("color", out color);
            if (color > 0)
                Color = (TokenColor) color;
            Rotation = args.ints["rotation"];
            int maxValue;
            args.ints.TryGetValue("maxValue", out maxValue);
            MaxValue = maxValue != 0 ? maxValue : MaxValue;
        }

        public override bool IsReadyForMatching
        {
            get { return false; }
        }

        public override Assets.Scripts.Json.JsonArgs GetArgs()
        {
            var args = base.GetArgs();
            args.ints.Add("color", (int) Color);
            args.ints.Add("rotation", Rotation);
            args.ints.Add("maxValue", MaxValue);
            return args;
        }

        public override bool CanDestroyStone
        {
            get { return true; }
        }

        public int Rotation
        {
            get { return _rotation; }

            set
            {
                _rotation = value;
                UpdateRotationView();
            }
        }

        /// <summary>
        /// The token removes itself from the model only if it is still the token registered at its
        /// point. It then pops the locked tokens along its line without touching their neighbours.
        /// </summary>
        public void Activate()
        {
            if (Core.tokens.ContainsKey(Point) && Core.tokens[Point] == this)
                Core.RemoveTokenFromModel(Point);

            var points = GetPoints();
            print("Activate: " + points.Count);
            Core.PopTokens(new M3Core.PopContext
            {
                host = this,
                points = points,
                tokens = Core.Lock(Core.GetBombReadyTokensByPoints(points), "Lock"),
                affectNeighbours = false,
                byTractor = true
            });
            LaunchBulletTween();
            // Marks this token's column so gravity refills it.
            Core.Gravity.TEST_MarkedForFallDown[Point.X] = true;
        }

        /// <summary>
        /// Raises the token in z, then slides it across the board. Duration scales with cell count,
        /// e.g. 3 cells with simulationDurationPerCell 0.187 gives 0.3 seconds.
        /// </summary>
        private void LaunchBulletTween()
        {
            var initZ = transform.localPosition.z;
            transform.SetLocalZ(-6);

            var child = transform;
            var childInitPos = transform.localPosition;
            childInitPos.z = -5;
            child.localPosition = childInitPos;

            var direction = GetDirection();
            var distance = 0;
            var c = Core.Cells[Point];
            // The assignment is tested as a Unity object, so the walk stops at the first missing
            // cell in that direction.
            while ((c = c.MainDirectionCells[Rotation]))
                ++distance;
            var targetPos = childInitPos + new Vector3(direction.X, direction.Y, 0)*Core.Side*distance;
            var duration = 0.1f*distance*(Core.simulationDurationPerCell/0.187f); // 1 sector = 0.1
            child.DOLocalMove(targetPos, duration).SetEase(Ease.Linear).OnKill(() =>
            {
                // The token's own transform is returned to the pool when the tween ends, and its z
                // is restored.
                Core.Pool.Despawn(child);
                this.transform.SetLocalZ(initZ);
            });
        }

        /// <summary>
        /// Collects points in order from the nearest cell outward, excluding the token's own cell.
        /// </summary>
        private OrderedSet<RectPoint> GetPoints()
        {
            var points = new OrderedSet<RectPoint>();
            var c = Core.Cells[Point];
            while ((c = c.MainDirectionCells[Rotation]))
                points.Add(c.Point);
            return points;
        }

        public RectPoint GetDirection()
        {
            return CellController.BorderDirections[Rotation];
        }

        public void Rotate()
        {
            // Cycles 0→1→2→3→0.
            Rotation = (Rotation + 1)%4;
            UpdateRotationView();
        }

        private void UpdateRotationView()
        {
            for (int i = 0; i < Directions.Length; i++)
                Directions[i].SetActive(i == _rotation);
            UpdateSpriteColor();
        }

        public override void OnShiftPlus()
        {
            // MaxValue never goes below 2.
            MaxValue = Mathf.Clamp(MaxValue + 1, 2, int.MaxValue);
            UpdateText();
        }

        public override void OnShiftMinus()
        {
            MaxValue = Mathf.Clamp(MaxValue - 1, 2, int.MaxValue);
            UpdateText();
        }

        /// <summary>
        /// Any positive value raises the maximum; zero or a negative value lowers it.
        /// </summary>
        public void ChangeValue(int value)
        {
            if (value > 0)
                OnShiftPlus();
            else
                OnShiftMinus();
        }
    }
}
