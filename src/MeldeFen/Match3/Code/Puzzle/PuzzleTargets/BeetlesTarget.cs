/*
 * Beetle puzzle target: its points are the cells whose token has a positive "Beetle" value, and
 * its count comes from the core's tally for this type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;


namespace MeldeFen.Match3.Code.Puzzle.PuzzleTargets {

    public class BeetlesTarget : PuzzleTargetInst {
        public override PuzzleTargetType Type => PuzzleTargetType.Beetles;
        public override Func<object> IconGO => () => AbstractMechanicNode<BeetleMechanicNode>.Instance.Beetle.gameObject;

        public override IEnumerable<RectPoint> GetTargetPoints() {
            // The query is lazy, so it reads the current tokens each time it is enumerated.
            return Singleton<M3Core>.Instance.tokens.Values.Where(token => token["Beetle"] > 0).Select(t => t.Point);
        }

        public override int CountTargets() {
            return GetFromCoreTargets(Type);
        }

    }
}
