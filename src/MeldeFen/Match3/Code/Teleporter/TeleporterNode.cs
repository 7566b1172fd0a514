/*
 * Pairs an entry cell with an exit cell.
 */
namespace MeldeFen.Match3.Code.Teleporter {
    public class TeleporterNode {
        public CellController In;
        public CellController Out;
    }
}
