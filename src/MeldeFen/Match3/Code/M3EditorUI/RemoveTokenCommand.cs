/*
 * Editor command that removes the token at a point, keeping a JSON snapshot so Undo can rebuild
 * the token from its name, color and args.
 */
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class RemoveTokenCommand : M3Command
    {
        public RectPoint _currentPoint;
        /// <summary>
        /// Stays null when the point had no token, and then Undo leaves the point empty.
        /// </summary>
        private JsonToken _prevTokenJson;

        public override void Execute()
        {
            // The _currentPoint field must be set from outside before Execute runs.
            var currToken = utils.GetTokenByPoint(_currentPoint);
            if (currToken != null)
                _prevTokenJson = currToken.ToJson();

            utils.RemoveTokenByPoint(_currentPoint);
        }

        public override void Undo()
        {
            AbstractToken nToken = null;
            // Clears the point first, so a rebuilt token never stacks on top of whatever token is
            // there now.
            utils.RemoveTokenByPoint(_currentPoint);
            // A point that had no token is left with none.
            if (_prevTokenJson == null)
                Singleton<M3Core>.Instance.RemoveByPoint(_currentPoint);
            else
                nToken = Singleton<M3Core>.Instance.AddByPoint(_currentPoint,
                    Singleton<M3Prefabs>.Instance.GetTokenByName(_prevTokenJson.name), _prevTokenJson.GetColorObj(),
                    _prevTokenJson.args, needBornAnimation: true);
            (nToken as ICanUpdateTarget)?.UpdateTarget();
            utils.OnChange();
        }

        public override void Redo()
        {
            Execute();
        }
    }
}
