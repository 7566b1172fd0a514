/*
 * Logs a token being marked as moving and that mark being cleared, each with a message.
 */
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Standalone
{
    public interface ILogger
    {
        void LogMarkAsMoving(AbstractToken token, string msg);
        void LogClearMovingMark(AbstractToken token, string msg);
    }
}
