/*
 * Editor command that either replaces the token at a point with a new one made from
 * _lastJsonToken, or, when that token is named EmptyToken, only loads its args into the token
 * already there. Undo rebuilds or restores the earlier token from a JSON snapshot taken in
 * Execute.
 */
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class InsertTokenCommand : M3Command
    {
        /// <summary>
        /// Public fields that are set from outside. Both must be set before Execute runs.
        /// </summary>
        public JsonToken _lastJsonToken;
        public RectPoint _currentPoint;
        private bool isNewToken;
        private JsonToken _prevTokenJson { get; set; }

        public override void Execute()
        {
            var currToken = utils.GetTokenByPoint(_currentPoint);
            if (currToken != null)
                _prevTokenJson = currToken.ToJson();

            // The name EmptyToken means "edit the existing token", and every other name means
            // "replace it".
            isNewToken = !_lastJsonToken.name.Equals("EmptyToken");

            if (isNewToken)
                utils.RemoveTokenByPoint(_currentPoint);
            // Removes "color" from the shared args object itself, so the new or edited token never
            // takes a color from these args.
            if (_lastJsonToken.args != null)
                _lastJsonToken.args.ints.Remove("color");
            var tokenName = _lastJsonToken.name;

            // In edit mode the current token is reused, and in replace mode a prefab is looked up
            // by name and added with the args.
            var token = !isNewToken
                ? utils.GetTokenByPoint(_currentPoint)
                : Singleton<M3Core>.Instance.AddByPoint(_currentPoint,
                    Singleton<M3Prefabs>.Instance.GetTokenByName(tokenName), null, _lastJsonToken.args);

            if (!isNewToken)
            {
                // In edit mode, when the point has no token but the args carry a Crate mechanic,
                // an EmptyToken is created so the args have a token to go on.
                if (token == null && _lastJsonToken.args != null && _lastJsonToken.args.mechArgs.ContainsKey("Crate"))
                    token = Singleton<M3Core>.Instance.AddByPoint(_currentPoint,
                        Singleton<M3Prefabs>.Instance.GetTokenByName("EmptyToken"));
                // Any other mechanic has no token to go on, and the cell stays as it was.
                if (token == null)
                    return;
                token.LoadArgs(_lastJsonToken.args);
            }
            // The editor insert hook runs for both new and edited tokens, before the visual
            // position update and the target refresh.
            token.RunOnEditorInsert();

            token.OnVisualPositionChangedEvent(true, true);
            (token as ICanUpdateTarget)?.UpdateTarget();
            utils.OnChange();
        }

        public override void Undo()
        {
            AbstractToken nToken = null;
            // A replaced token is rebuilt from the snapshot; an edited one is cleared and gets its
            // old args back. A cell that had no token is left with none.
            if (_prevTokenJson == null)
                Singleton<M3Core>.Instance.RemoveByPoint(_currentPoint);
            else if (isNewToken)
            {
                // Removes the inserted token, then re-creates the earlier one from the snapshot's
                // name, color and args, with the born animation.
                utils.RemoveTokenByPoint(_currentPoint);
                nToken = Singleton<M3Core>.Instance.AddByPoint(_currentPoint,
                    Singleton<M3Prefabs>.Instance.GetTokenByName(_prevTokenJson.name), _prevTokenJson.GetColorObj(),
                    _prevTokenJson.args, needBornAnimation: true);
            }
            else
            {
                // In edit mode the same token object is kept, and its state is cleared before the
                // old args are loaded back.
                nToken = utils.GetTokenByPoint(_currentPoint);
                nToken.Clear();
                nToken.LoadArgs(_prevTokenJson.args);
            }

            (nToken as ICanUpdateTarget)?.UpdateTarget();
            utils.OnChange();
        }

        public override void Redo()
        {
            Execute();
        }
    }
}
