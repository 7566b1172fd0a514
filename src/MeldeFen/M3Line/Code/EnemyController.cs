/*
 * Base behaviour for an enemy in the line mode: derives max health from the level's phase, tracks
 * current health and shows it on a text mesh, and hands overflow damage to LineControl when the
 * enemy dies. Subclasses scale health and points value, or add a per-color weakness, through the
 * virtual members. LoadArgs and GetArgs carry the points value in and out of JSON target
 * arguments.
 */
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Token;
using UnityEngine;

namespace MeldeFen.M3Line.Code
{
    public class EnemyController : MonoBehaviour
    {
        protected static readonly int[] BaseMaxHealthIncrements = {6, 10, 40, 30, 30, 25, 25, 40, 40};

        private int _points;
        public tk2dTextMesh HealthText;
        public int MaxHealth;

        public virtual float EstimateValueMultiplier
        {
            get { return 1; }
        }

        public float GetEstimatedPointsValue(int level)
        {
            return GetMaxHealth(level)*EstimateValueMultiplier;
        }

        /// <summary>
        /// Starts at 1500 and adds the increments from index 1 up to phase minus 1, so phase 1
        /// gives 1500, phase 2 gives 1510 and phase 3 gives 1550.
        /// </summary>
        public virtual int GetMaxHealth(int level)
        {
            var phase = GameBalance.Instance.GetPhase(level);

            var val = 1500;
            for (int i = 1; i < phase; i++)
            {
                val += BaseMaxHealthIncrements[i];
            }
            return val;
        }

        /// <summary>
        /// Sets only MaxHealth; Health itself is filled in by Clear.
        /// </summary>
        public virtual void Init(int level)
        {
            MaxHealth = GetMaxHealth(level);
        }

        private int _health;

        /// <summary>
        /// The setter rewrites HealthText, so that mesh must be assigned before health changes.
        /// </summary>
        public int Health
        {
            set
            {
                _health = value;
                HealthText.text = _health.ToString();
            }
            get { return _health; }
        }

        public int Points
        {
            get { return _points; }
        }

        /// <summary>
        /// Overflow is measured before health drops: 130 damage on 100 health leaves health at -30
        /// and passes 30 to KillEnemy.
        /// </summary>
        public void Damage(int dmg)
        {
            var leftDmg = 0;
            if (dmg > Health) {
                leftDmg = dmg - Health;
            }

            Health -= dmg;
            if (Health <= 0) {
                FxUtils.ShowFloatingText("Monster dead", transform.position);
                LineControl.Instance.KillEnemy (this, leftDmg);
            }
        }

        public void Clear()
        {
            Health = MaxHealth;
            gameObject.SetActive(false);
        }

        public virtual float GetColorMultiplier(TokenColor color)
        {
            return 1;
        }

        public virtual void LoadArgs(JsonTargetArgs args)
        {
            int points;
            // TryGetValue leaves points at 0 when the key is missing, so only a positive value
            // replaces the current points.
            args.ints.TryGetValue("points", out points);
            if (points > 0)
            {
                _points = points;
            }
        }

        public virtual JsonTargetArgs GetArgs()
        {
            var args = new JsonTargetArgs();
            args.strings.Add("type", GetType().Name);
            if (Points > 0)
            {
                args.ints.Add("points", Points);
                print("ADD points");
            }
            return args;
        }

        public virtual void OnClickInUI()
        {
        }

        public void SetPoints(int points)
        {
            _points = points;
            print("points = " + points);
        }
    }
}
