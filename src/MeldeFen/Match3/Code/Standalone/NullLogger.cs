/*
 * Logger that discards every token lock and unlock event.
 */
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Standalone {
    public class NullLogger : ILogger {
        public void LogMarkAsMoving(AbstractToken token, string msg) {
        }

        public void LogClearMovingMark(AbstractToken token, string msg) {
        }
    }
}
