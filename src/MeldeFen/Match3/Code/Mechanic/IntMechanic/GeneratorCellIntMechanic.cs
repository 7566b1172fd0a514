/*
 * Generator cell built on the teleport cell mechanic, whose exit mark shows a picture of the token
 * it produces. The produced token is picked from three names by an index that PageUp and PageDown
 * move with wrap-around. Each change redraws the mark and registers a level mechanic named after
 * the token plus "Generator" with tFreq 15. The constructor subscribes to the cell's toolbar-view
 * event and Clear unsubscribes, so the two must stay paired.
 */
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Extensions.Singleton;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public class GeneratorCellIntMechanic : TeleportCellIntMechanic
    {
        /// <summary>
        /// The selectable token names; TokenName indexes this list with _currentToken, which starts
        /// at 0.
        /// </summary>
        private List<string> _possibleTokens = new List<string> {"BombMatch4","BombMatch5", "ConeToken"};
        private int _currentToken;

        public GeneratorCellIntMechanic(CellController cell) : base(cell)
        {
            // Paired with the unsubscribe in Clear so a cleared mechanic stops moving the cell.
            cell.UpdateForToolbarTileViewEvent += UpdateForToolbarTileView;
        }
        
        protected override void UpdateMechanicView()
        {
            AbstractToken.UpdateTokenPartView(Cell.parts, BoolValue, "generatorExitMark", Cell.transform,
                            MechanicNode<GeneratorMechanicNode>.Instance.GeneratorMark, AbstractToken.SimplyRemovePart, null, -0.2f);

            // With the flag off the mark has just been removed, so there is no picture to draw.
            if (!BoolValue) return;
            
            Transform markTransform = Cell.parts["generatorExitMark"];
            // Clears the previous picture before adding the new one, so cycling tokens doesn't
            // stack sprites.
            markTransform.Find("Sprite").DestroyChildren();
            M3UIController.SetPrettyPicture(markTransform.gameObject, M3Prefabs.Instance.GetGOByName(TokenName), .6f);
        }
        
        public void UpdateForToolbarTileView()
        {
            // Moves the cell to local Y -55 when it is shown as a toolbar tile.
            Cell.transform.SetLocalY(-55);
        }

        public override void Clear()
        {
            base.Clear();
            Cell.UpdateForToolbarTileViewEvent -= UpdateForToolbarTileView;
        }

        public override string MechanicKey
        {
            get { return "Generator"; }
        }

        public override int ValuesLimit
        {
            get { return 2; }
        }

        public string TokenName
        {
            get { return _possibleTokens[_currentToken]; }
        }


        public override void RunOnEditorInsert()
        {
            // Registers settings for the currently chosen token only; entries for names chosen
            // earlier are not removed here.
            M3Core.Instance.AddJsonMechanic(TokenName + "Generator",
                new Json.JsonMechanic {Values = new Dictionary<string, int> {{"tFreq", 15}}});
        }

        public override void OnPageUp()
        {
            // Wraps forward, for example index 2 with three names gives (2 + 1) % 3 = 0.
            _currentToken = (_currentToken + 1) % _possibleTokens.Count;
            UpdateMechanicView();
            RunOnEditorInsert();
        }

        public override void OnPageDown()
        {
            // Adding Count before the modulo keeps the result non-negative: index 0 gives (0 - 1 +
            // 3) % 3 = 2.
            _currentToken = (_currentToken - 1 + _possibleTokens.Count) % _possibleTokens.Count;
            UpdateMechanicView();
            RunOnEditorInsert();
        }
    }
}
