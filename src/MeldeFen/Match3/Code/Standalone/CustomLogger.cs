/*
 * Records token lock and unlock events in each token's journal, with its id and message, only when
 * running in the Unity editor.
 */
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Standalone {
    public class CustomLogger : ILogger {
        public void LogMarkAsMoving(AbstractToken token, string msg) {
            if(Application.isEditor) {
                token.Journal.Add("lock: " + token.id + " " + msg);
            }
        }

        public void LogClearMovingMark(AbstractToken token, string msg) {
            if(Application.isEditor) {
                token.Journal.Add("unlock: " + token.id + " " + msg);
            }
        }
    }
}
