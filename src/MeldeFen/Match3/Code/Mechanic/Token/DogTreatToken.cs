/*
 * Coloured token that picks a rhomb sprite by colour and registers a JSON mechanic with default
 * values on init. On pop it queues the shared dog path node for activation and increments it.
 * Saved colours are used only while the core loads colours. Adding it to the model or removing it
 * refreshes the gravity weight for its type name.
 */
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Token;
using System.Collections.Generic;
using UnityEngine;
using Assets.MeldeFen.Match3;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class DogTreatToken : AbstractColorToken
    {
        protected override void UpdateSpriteColor()
        {
            // The sprite key joins the prefix with the string form of _color.
            sprite.SetSprite("RhombToken" + _color);
        }

        public override void Init(M3Core _m3Core)
        {
            base.Init(_m3Core);

            // Registered under the runtime type name, so a subclass would register under its own
            // name.
            Core.AddJsonMechanic(GetType().Name, new Json.JsonMechanic() { Values = new Dictionary<string, int> { { "tFreq", 10 }, { "maxOnField", 3 } } });
        }

        public override void InitColor(TokenColor? tokenColor)
        {
            // Saved colours apply only while the core is loading colours; a null colour falls
            // through to a random one.
            if (Core.loadColors)
            {
                if (tokenColor != null)
                {
                    Color = tokenColor.Value;
                    return;
                }
            }

            Color = RandomColor();
        }

        protected override void OnPop()
        {
            base.OnPop();

            Core.ReadyToActivateTokens.Add(DogPathMechanicNode.Instance);
            DogPathMechanicNode.Instance.Inc();
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps handlers from stacking when the
        /// object is enabled again.
        /// </summary>
        private void OnEnable()
        {
            OnRemovedFromModelEvent += OnRemoved;
            OnAddedToModelEvent += OnAdded;
        }

        private void OnDisable()
        {
            OnRemovedFromModelEvent -= OnRemoved;
            OnAddedToModelEvent -= OnAdded;
        }

        private void OnRemoved()
        {
            M3Gravity.UpdateWeightOf(GetType().Name);
        }

        private void OnAdded()
        {
            M3Gravity.UpdateWeightOf(GetType().Name);
        }
    }
}
