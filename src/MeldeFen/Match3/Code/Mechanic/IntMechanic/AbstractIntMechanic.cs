/*
 * Base for mechanics whose state is a single integer level; setting the level through IntValue
 * redraws the view. Subclasses supply the key, the view update and the loading logic. The base
 * saves the level in args.ints under the key plus Level, cycles it on Toggle, and reports whether
 * it counts toward a target type.
 */
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public abstract class AbstractIntMechanic : AbstractMechanic, IMechanic
    {
        protected int _intValue;

        public int IntValue
        {
            get { return _intValue; }
            // Every assignment redraws the view, including each step of a loop that decrements the
            // value.
            set
            {
                _intValue = value;
                UpdateMechanicView();
            }
        }

        protected abstract void UpdateMechanicView();

        protected abstract void LoadArgsInternal(JsonArgs args);

        /// <summary>
        /// True when the mechanic is on and counts toward a goal of this type.
        /// </summary>
        public bool Collects(PuzzleTargetType type)
        {
            var collectable = this as ICollectableMechanic;
            return IntValue > 0 && collectable != null && collectable.PuzzleTargetType == type;
        }

        /// <summary>
        /// Toggle cycles from 0 to ValuesLimit minus one: with the default of 1 the value always
        /// returns to 0, while with 3 it goes 0, 1, 2, 0.
        /// </summary>
        public virtual int ValuesLimit
        {
            get { return 1; }
        }

        public abstract string MechanicKey { get; }

        protected virtual void UpdateMechanicViewImmediate()
        {
            UpdateMechanicView();
        }

        public virtual bool Rotate()
        {
            return false;
        }

        public virtual void Clear()
        {
            // Writes the field directly, bypassing the setter, and refreshes the view once through
            // the immediate path.
            _intValue = 0;
            UpdateMechanicViewImmediate();
        }

        public virtual void SetArgs(JsonArgs args)
        {
            // Dictionary.Add throws if this key is already present in args.ints.
            args.ints.Add(MechanicKey + "Level", IntValue);
        }

        public virtual void LoadArgs(JsonArgs args)
        {
            LoadArgsInternal(args);
            UpdateMechanicViewImmediate();
        }

        public virtual void Toggle()
        {
            IntValue = (IntValue + 1) % ValuesLimit;
            // Mechanics that feed a target refresh it after each toggle, before the UI is
            // notified.
            var c = this as ICanUpdateTarget;
            if (c != null)
            {
                c.UpdateTarget();
            }
            Singleton<M3Core>.Instance.UIController.OnChange();
        }
    }
}
