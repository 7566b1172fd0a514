/*
 * Token mechanic keyed "Dirt" with level 0 or 1. Toggling it on in the editor registers the
 * level-wide Dirt settings with frequency 5, which DirtMechanicNode later reads when it dirties
 * new tokens. The view spawns a pooled "dirt" part on the token when the level is positive,
 * removes it at zero, and tints it by the token's color. Level data is read from and written to
 * the token's mechanic args, and the token's color is restored from the matching puzzle JSON
 * token.
 */
using System;
using System.Collections.Generic;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Mechanic.JsonMechanic;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Assets.Scripts.Json;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public class DirtIntMechanic : AbstractTokenIntMechanic
    {
        public DirtIntMechanic(AbstractToken token) : base(token)
        {
        }

        public override  void Toggle()
        {
            // Flips 0 to 1 and 1 to 0; any other value becomes its parity.
            IntValue = (IntValue + 1 ) % 2;
            OnChangeInEditor();
            M3Core.Instance.UIController.OnChange();
        }

        private void OnChangeInEditor()
        {
            // Only switching dirt on registers the level mechanic; switching it off leaves the
            // registration in place.
            if (IntValue <= 0) return;
            TryInit();
        }

        private static void TryInit()
        {
            // Default frequency 5 becomes the weight of level 1 against weight 10 for level 0 in
            // DirtMechanicNode.GetDirtWeight.
            M3Core.Instance.AddJsonMechanic("Dirt", new DirtJsonMechanic {Values = new Dictionary<string, int> {{"freq", 5}}});
        }

        public override void RunOnEditorInsert()
        {
            TryInit();
        }

        protected override void UpdateMechanicView()
        {
            // Passes a no-op init action, so the part only needs spawning and positioning.
            LazyUpdatePart(() => MechanicNode<DirtMechanicNode>.Instance.Dirt, t => { }, "dirt");
            // LazyUpdatePart has already spawned the "dirt" part whenever IntValue is 1, so the
            // lookup finds it; the sprite name is "Dirt" followed by the color's name.
            if (IntValue == 1 && Token.Color != TokenColor.None)
                Token.parts["dirt"].GetComponentInChildren<tk2dSprite>().SetSprite("Dirt" + Token.Color);
        }

        private void LazyUpdatePart(Func<Transform> prefabGetter, Action<Transform> initAction, string partKey)
        {
            IPool pool = M3Core.Instance.Pool;
            // At zero or below the part is removed from the token and returned to the pool.
            if (IntValue <= 0)
            {
                AbstractToken.SimplyRemovePart(Token.parts, partKey, pool);
            }
            else if (!Token.parts.ContainsKey(partKey))
            {
                // Spawns only when no part exists under this key, so repeated view updates don't
                // stack copies; the part is parented to the token, rescaled, and offset by -0.101
                // on z.
                Transform part = pool.Spawn(prefabGetter());
                part.gameObject.SetActive(true);
                part.parent = Token.transform;
                part.ResetScale();
                part.localPosition = new Vector3(0, 0, -0.101f);
                Token.parts.Add(partKey, part);
                if (initAction != null)
                    initAction(part);
            }
        }

        protected override void LoadArgsInternal(JsonArgs args)
        {
            IntValue = args.mechArgs[MechanicKey]["level"];
            if (IntValue == 1)
            {
                var m = M3Core.Instance;
                // Colour is restored only for dirty tokens, from the puzzle token at the same X
                // and Y.
                if (Token != null )
                {
                    JsonToken jt = m.Puzzle.tokens.Find(t => t.x.Equals(Token.Point.X) && t.y.Equals(Token.Point.Y));
                    if (jt!=null)
                        Token.Color= (TokenColor) jt.color;
                }
            }
        }

        public override void SetArgs(JsonArgs args)
        {
            // A zero level writes nothing, so clean tokens carry no "Dirt" entry in their saved
            // args.
            if (IntValue == 0) return;
            args.mechArgs[MechanicKey] = new Dictionary<string, int> {{"level", IntValue}};
        }

        public override string MechanicKey
        {
            get { return "Dirt"; }
        }
    }
}
