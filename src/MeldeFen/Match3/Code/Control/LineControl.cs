using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.M3Line.Code;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mechanic.Token.LineBomb;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Control
{
    /// <summary>
    /// The line mode's rules. A press picks a token up, and dragging carries it along a line of
    /// cells, swapping it past each token on the way; dragging back takes the last step back. On
    /// release the board pops if the line made a match, and otherwise every step is undone. The
    /// level's heroes strike the enemy in front for each token of their colour that pops, and a
    /// match of four or more of a hero's colour leaves that hero's line bomb.
    /// </summary>
    public class LineControl : ClassicM3Control
    {
        private static LineControl _instance;

        /// <summary>
        /// One control for the board of the scene; a new board gets a new one.
        /// </summary>
        public static LineControl Instance
        {
            get
            {
                var core = Singleton<M3Core>.Instance;
                if (_instance == null || _instance.Core != core)
                {
                    _instance = new LineControl(core);
                }
                return _instance;
            }
        }

        /// <summary>
        /// The level whose heroes and enemy health are played; M3Launcher hands on its TestLevel.
        /// </summary>
        public int Level;
        public readonly List<EnemyController> Enemies = new List<EnemyController>();
        public List<HeroController> Heroes = new List<HeroController>();

        private AbstractToken _held;
        private readonly OrderedSet<AbstractToken> _tokens = new OrderedSet<AbstractToken>();
        private readonly Stack<ITokenAction> _actions = new Stack<ITokenAction>();

        private LineControl(M3Core core) : base(core)
        {
            core.ColorTokenPoppedEvent += OnColorTokenPopped;
        }

        /// <summary>
        /// The first part of the line tokens' sprite names for a colour, such as "Red" in
        /// "Red_Horizontal".
        /// </summary>
        public string GetSpriteNameByColor(TokenColor color)
        {
            return color.ToString();
        }

        /// <summary>
        /// Lifts the token that the finger carries: in front of the board and a little larger.
        /// </summary>
        public static void PutUp(AbstractToken token)
        {
            token.transform.localScale = Vector3.one * 1.2f;
            token.transform.localPosition += Vector3.back;
        }

        /// <summary>
        /// The heroes of the level join, and the enemies that the puzzle's targets list come in
        /// that order, each at full health, the first one in front.
        /// </summary>
        public override void OnPuzzleLoaded()
        {
            base.OnPuzzleLoaded();
            foreach (var hero in Heroes)
            {
                Object.Destroy(hero.gameObject);
            }
            Heroes = GameBalance.Instance.GetHeroesByLevel(Level).ToList();
            foreach (var enemy in Enemies)
            {
                Object.Destroy(enemy.gameObject);
            }
            Enemies.Clear();
            var prefabs = AbstractMechanicNode<LineMechanicNode>.Instance.Enemies;
            var targets = Core.Puzzle == null ? new List<PuzzleTarget>() : Core.Puzzle.targets;
            foreach (var args in targets.SelectMany(t => t.argsList).Where(a => a.strings.ContainsKey("type")))
            {
                var enemy = Object.Instantiate(prefabs.First(e => e.GetType().Name == args.strings["type"]));
                enemy.LoadArgs(args);
                enemy.Init(Level);
                enemy.Clear();
                Enemies.Add(enemy);
            }
            M3LineUIController.Instance.UpdateEnemyView(Enemies, 0);
        }

        /// <summary>
        /// A dead enemy leaves the line and counts for the Points target; the next one comes
        /// forward and takes the damage left over.
        /// </summary>
        public void KillEnemy(EnemyController enemy, int leftDmg)
        {
            Enemies.Remove(enemy);
            Core.PuzzleValues.IncTarget(PuzzleTargetType.Points);
            M3LineUIController.Instance.UpdateEnemyView(Enemies, leftDmg);
        }

        /// <summary>
        /// Each token that pops is a strike of the heroes of its colour at the enemy in front,
        /// scaled by how that enemy takes the colour.
        /// </summary>
        private void OnColorTokenPopped(AbstractToken token)
        {
            if (Core.Control != this || Enemies.Count == 0) return;
            var enemy = Enemies[0];
            var attack = Heroes.Where(h => h.Bonus.Color == token.Color).Sum(h => h.GetAttack());
            var damage = (int)(attack * enemy.GetColorMultiplier(token.Color));
            if (damage <= 0) return;
            M3LineUIController.Instance.SetText(damage.ToString());
            enemy.Damage(damage);
        }

        private HeroController HeroOf(TokenColor color)
        {
            return Heroes.FirstOrDefault(h => h.Bonus.Color == color);
        }

        public override bool IsCreatesBomb(List<AbstractToken> list, AbstractToken host)
        {
            return base.IsCreatesBomb(list, host) && HeroOf(host.Color) != null;
        }

        /// <summary>
        /// The hero of the match's colour leaves its line bomb on the host's cell, at its bonus
        /// level.
        /// </summary>
        public override AbstractBomb CreateBomb(List<AbstractToken> list, AbstractToken host, List<AbstractToken> collateralBombs)
        {
            var hero = HeroOf(host.Color);
            var prefab = Singleton<M3Prefabs>.Instance.GetTokenByName(hero.Bonus.GetType().Name);
            var bonus = (AbstractLineBonus)Core.AddByPoint(host.Point, prefab);
            bonus.Color = host.Color;
            bonus.Level = hero.HeroData.GetBonusLevel();
            return null;
        }

        public override void OnDown(RectPoint point, Vector3 position)
        {
            base.OnDown(point, position);
            var token = Core.GetInteractiveToken(point);
            if (_down != point || token == null || !token.IsInteractiveAndFree) return;
            if (Core.PuzzleValues.IsCompleteOrFailed || Core.steps >= Core.maxSteps) return;
            _held = token;
            _tokens.Clear();
            _tokens.Add(token);
            _actions.Clear();
            PutUp(token);
            M3LineUIController.Instance.ClearDamageText();
        }

        /// <summary>
        /// A step of the carried token onto a neighbour. Onto the token passed last, it takes the
        /// last step back; onto a line bomb that a carried line bomb shares a line with, it turns
        /// that bomb; onto a token not yet passed, it swaps past it. The line does not cross
        /// itself.
        /// </summary>
        public override void OnDrag(RectPoint point)
        {
            if (_held == null || point.DistanceFrom(_held.Point) != 1) return;
            var other = Core.GetInteractiveToken(point);
            if (other == null || !other.IsInteractiveAndFree) return;
            if (_tokens.Count > 1 && other == _tokens.ElementAt(_tokens.Count - 2))
            {
                ITokenAction action;
                do
                {
                    action = _actions.Pop();
                    action.Undo();
                } while (!(action is SwapTokenAction));
                _tokens.Remove(other);
                return;
            }
            if (_tokens.Contains(other)) return;
            var bomb = _held as AbstractLineBombToken;
            var nextBomb = other as AbstractLineBombToken;
            if (bomb != null && nextBomb != null && bomb.CanRotate(nextBomb))
            {
                Do(new RotateBombAction(point));
                return;
            }
            _tokens.Remove(_held);
            _tokens.Add(other);
            _tokens.Add(_held);
            Do(new SwapTokenAction(_held.Point, point, _tokens));
            PutUp(_held);
        }

        private void Do(ITokenAction action)
        {
            action.Do();
            _actions.Push(action);
        }

        /// <summary>
        /// Letting go ends the line: with a match on the board it is a move and the board pops,
        /// else its steps are undone, last first. A release without a step is a tap.
        /// </summary>
        public override void OnUp(RectPoint point, Vector3 position)
        {
            if (_held == null)
            {
                base.OnUp(point, position);
                return;
            }
            OnDrag(point);
            var held = _held;
            _held = null;
            held.ResetTokenPosition();
            if (_actions.Count == 0)
            {
                base.OnUp(held.Point, position);
                return;
            }
            _down = null;
            held.IsSelected = false;
            if (Core.Scanner.FindMatches().Count > 0)
            {
                Core.LastSwap.Clear();
                Core.LastSwap.AddRange(_tokens.Select(t => t.Point));
                Core.StartMove("line");
            }
            else
            {
                while (_actions.Count > 0)
                {
                    _actions.Pop().Undo();
                }
                held.ResetTokenPosition();
            }
            _tokens.Clear();
            SetUpWaitingForShake();
        }

        /// <summary>
        /// While a token is carried the board holds still: the matches pop once it is let go.
        /// </summary>
        public override void OnFixedUpdate()
        {
            if (_held != null) return;
            base.OnFixedUpdate();
        }

        public override void Clear()
        {
            base.Clear();
            _held = null;
            _tokens.Clear();
            _actions.Clear();
        }
    }
}
