/*
 * Builds pairs of teleport entry and exit cells from the board, matching them by teleport number,
 * and finds the entry that feeds a given exit. GetEntryOf reads only the pairs stored by the last
 * UpdateTeleports call, so it returns null for every exit until that call runs.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;

namespace MeldeFen.Match3.Code.Teleporter {
    /// <summary>
    /// Pairs each teleport entry with the exit that has the same number.
    /// </summary>
    public class TeleportController {
        private readonly M3Core _core;
        private readonly List<TeleporterNode> _teleporters = new List<TeleporterNode>();

        public TeleportController(M3Core core) {
            _core = core;
        }

        public void UpdateTeleports() {
            _teleporters.Clear();
            // Exits are collected once, so each entry's lookup scans this list rather than every
            // cell.
            var exits = _core.Cells.Values.Where(c => c["TeleportExit"] > 0).ToList();
            foreach (var entry in _core.Cells.Values.Where(c => c["TeleportEntry"] > 0)) {
                var number = ((TeleportCellIntMechanic)entry.GetMechanic("TeleportEntry")).TeleportNumber;
                // If several exits share a number, the first in cell order is used; an entry with
                // no matching exit gets no pair.
                var exit = exits.FirstOrDefault(c => ((TeleportCellIntMechanic)c.GetMechanic("TeleportExit")).TeleportNumber == number);
                if (exit != null) {
                    _teleporters.Add(new TeleporterNode {In = entry, Out = exit});
                }
            }
        }

        /// <summary>
        /// The entry whose tokens come out of this exit, or null.
        /// </summary>
        public CellController GetEntryOf(CellController exit) {
            // When several entries lead to one exit, the first pair stored wins.
            var teleporter = _teleporters.FirstOrDefault(t => t.Out == exit);
            return teleporter == null ? null : teleporter.In;
        }
    }
}
