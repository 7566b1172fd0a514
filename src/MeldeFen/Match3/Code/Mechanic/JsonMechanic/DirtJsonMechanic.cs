/*
 * When the level's Dirt mechanic is removed, sets Dirt to 0 on every token in the core's token
 * map.
 */
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions.Algorithms;
using JetBrains.Annotations;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.JsonMechanic
{
    public class DirtJsonMechanic : Json.JsonMechanic
    {
        public override void OnRemove()
        {
            foreach (var token in M3Core.Instance.tokens.Values)
                token["Dirt"] = 0;
        }
    }
}
