/*
 * Models a coloured sack that, once popped and then taken off the board, leaves a random content
 * in its cell. The content may be snow, a fixator or ice on a simple token, a smart rocket pack,
 * one of two bombs, a cone, honey, or an extra-moves token. OnPop sets a flag, and the
 * removed-from-model event then calls OnRemove. OnRemove checks the flag, places one content
 * through the shared core, and queues the new token for a pop attempt. Clear resets the flag and
 * rerolls the colour for pooled reuse; the colour is saved and loaded under "color".
 */
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Mechanic.Token.ColoredRockets;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using Assets.MeldeFen.Match3;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class MysterySackToken : AbstractColorToken, ICollectableMechanic
    {
        /// <summary>
        /// Set only by OnPop and reset by Clear; it lets OnRemove tell a pop from other removals,
        /// which spawn nothing.
        /// </summary>
        private bool _poppped;

        /// <summary>
        /// Shared by every sack. The pick in OnRemove reads only the keys, so there are nine
        /// possible contents.
        /// </summary>
        private static readonly Dictionary<MysteryContent, int> MysteryContents = new Dictionary<MysteryContent, int>
        {
            {new SnowContent(), 1},
            {new FixatorContent(), 1},
            {new IceContent(), 1},
            {new SmartRocketPackContent(), 1},
            {new Bomb4Content(), 1},
            {new Bomb5Content(), 1},
            {new ConeContent(), 1},
            {new HoneyContent(), 1},
            {new MovesAdditionContent(), 1},
        };

        private void OnEnable()
        {
            // Subscribing on enable and unsubscribing on disable keeps one handler per active
            // instance, so a re-enabled pooled sack does not place its contents twice.
            OnRemovedFromModelEvent += OnRemove;
        }

        private void OnDisable()
        {
            OnRemovedFromModelEvent -= OnRemove;
        }

        protected override void OnPop()
        {
            base.OnPop();
            _poppped = true;
        }

        public override void Init(M3Core m3CoreArg)
        {
            base.Init(m3CoreArg);
            // Runs on every Init and registers a JSON mechanic under the runtime type name, with
            // "tFreq" set to 0.
            Singleton<M3Core>.Instance.AddJsonMechanic(GetType().Name, new Json.JsonMechanic
            {
                Values = new Dictionary<string, int>
                {
                    {"tFreq", 0}
                }
            });
        }

        private void OnRemove()
        {
            if (!_poppped)
            {
                return;
            }

            List<MysteryContent> contents = MysteryContents.Keys.ToList();
            // Shuffling the nine keys and taking the first gives a random pick; the other shuffled
            // entries are simply dropped.
            contents.Shuffle();
            contents.First().PlaceOnBoard(Point);
            // The content is placed before this lookup, so the token now at Point is the new one,
            // and it joins the core's pending pop attempts.
            Singleton<M3Core>.Instance.GoingToPopAttempt.Add(Core.tokens[Point]);
        }

        public PuzzleTargetType PuzzleTargetType { get { return PuzzleTargetType.MysterySacks; } }

        protected override void UpdateSpriteColor()
        {
            sprite.SetSprite("MysterySack_" + Color);
        }

        public override void Clear()
        {
            base.Clear();
            _poppped = false;
            // A cleared sack gets a fresh random colour, which LoadArgsImpl can later override.
            Color = RandomColor();
        }

        protected override void LoadArgsImpl(Assets.Scripts.Json.JsonArgs args)
        {
            // With no ints or no "color" key, the current colour stays.
            if (args == null || args.ints.IsEmpty())
            {
                return;
            }

            if (!args.ints.ContainsKey("color"))
            {
                return;
            }

            Color = (TokenColor)(args.ints["color"]);
        }

        public override Assets.Scripts.Json.JsonArgs GetArgs()
        {
            Assets.Scripts.Json.JsonArgs args = base.GetArgs();
            args.ints.Add("color", (int)Color);
            return args;
        }

        public abstract class MysteryContent
        {
            public abstract void PlaceOnBoard(RectPoint point);

            /// <summary>
            /// Contents reach the singleton core rather than a sack's Core, since they hold no
            /// reference to any sack.
            /// </summary>
            public M3Core Core
            {
                get { return Singleton<M3Core>.Instance; }
            }
        }

        private class SnowContent : MysteryContent
        {
            public override void PlaceOnBoard(RectPoint point)
            {
                // The new snow is given a value of 1 through its Snow mechanic, and its visual
                // position is then refreshed.
                SnowToken token = Core.AddByPoint<SnowToken>(point);
                ((Mechanic.IntMechanic.SnowIntMechanic)token.GetMechanic("Snow")).IntValue = 1;
                token.OnVisualPositionChangedEvent(true, false, null);
            }
        }

        private class Bomb4Content : MysteryContent
        {
            public override void PlaceOnBoard(RectPoint point)
            {
                Core.AddByPoint<BombMatch4>(point);
            }
        }

        private class Bomb5Content : MysteryContent
        {
            public override void PlaceOnBoard(RectPoint point)
            {
                Core.AddByPoint<BombMatch5>(point);
            }
        }

        private class SmartRocketPackContent : MysteryContent
        {
            public override void PlaceOnBoard(RectPoint point)
            {
                Core.AddByPoint<SmartRocketPackToken>(point);
            }
        }

        /// <summary>
        /// The fixator and ice contents are both a plain simple token with that mechanic's value
        /// set to 1.
        /// </summary>
        private class FixatorContent : MysteryContent
        {
            public override void PlaceOnBoard(RectPoint point)
            {
                ((Mechanic.IntMechanic.AbstractTokenIntMechanic)Core.AddByPoint<SimpleToken>(point).GetMechanic("Fixator")).IntValue =
                        1;
            }
        }

        private class IceContent : MysteryContent
        {
            public override void PlaceOnBoard(RectPoint point)
            {
                ((Mechanic.IntMechanic.AbstractTokenIntMechanic)Core.AddByPoint<SimpleToken>(point).GetMechanic("Ice")).IntValue =
                        1;
            }
        }

        private class ConeContent : MysteryContent
        {
            public override void PlaceOnBoard(RectPoint point)
            {
                Core.AddByPoint<ConeToken>(point);
            }
        }

        private class HoneyContent : MysteryContent
        {
            public override void PlaceOnBoard(RectPoint point)
            {
                HoneyToken honey = Core.AddByPoint<HoneyToken>(point);
                honey.OnVisualPositionChangedEvent(true, false, null);
            }
        }

        private class MovesAdditionContent : MysteryContent
        {
            public override void PlaceOnBoard(RectPoint point)
            {
                MovesAdditionToken token = Core.AddByPoint<MovesAdditionToken>(point);
                // With int bounds Random.Range excludes the maximum, so the token grants 1, 2 or 3
                // moves.
                token.Moves = UnityEngine.Random.Range(1, 4);
            }
        }
    }
}
