using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Control
{
    /// <summary>
    /// The classic match-3 rules: swap two neighbours, pop lines of three or more of a colour.
    /// </summary>
    public class ClassicM3Control : IControl
    {
        protected readonly M3Core Core;

        public ClassicM3Control(M3Core core)
        {
            Core = core;
        }

        public string FolderName
        {
            get { return "Classic"; }
        }

        public string NodesFolder
        {
            get { return "Mechanics/" + FolderName; }
        }

        public int Side
        {
            get { return 80; }
        }

        public IEnumerable<KeyValuePair<string, Func<AbstractToken>>> TokenMakers
        {
            get
            {
                return Singleton<M3Prefabs>.Instance.Prefabs
                    .Select(p => p.GetComponent<AbstractToken>())
                    .Where(t => t != null)
                    .Select(t => new KeyValuePair<string, Func<AbstractToken>>(t.GetType().Name, () => t));
            }
        }

        /// <summary>
        /// The sprite of each colour from Red on, so colour 1 is at index 0.
        /// </summary>
        public int[] GetSpriteIds(tk2dBaseSprite sprite)
        {
            return Enum.GetValues(typeof(TokenColor)).Cast<TokenColor>()
                .Where(c => c >= TokenColor.Red && c <= TokenColor.Orange)
                .Select(c => sprite.Collection.GetSpriteIdByName(c.ToString())).ToArray();
        }

        public string[] GetTileNames()
        {
            return new[] {"Tile1", "Tile2"};
        }

        public void OnPuzzleLoaded()
        {
        }

        public void SetUpWaitingForShake() { }
        public void StopHintAnimation() { }
        public void StopWaitingForHint() { }
        public void OnFixedUpdate() { }
        public AbstractBomb CreateBomb(List<AbstractToken> list, AbstractToken host, List<AbstractToken> collateralBombs) { return null; }
        public bool IsCreatesBomb(List<AbstractToken> list, AbstractToken host) { return false; }
        public float GetDelayToToken(AbstractToken t1, AbstractToken t2, M3Core.PopContext ctx) { return 0; }
        public void RemoveMatchesBy3(bool keepFixedColors = false) { }
        public bool IsGoodBoard() { return true; }
        public void Update_Pop() { }
        public void Clear() { }
        public void ResetCheck() { }
        public void OnTokenSelected(RectPoint point, bool value) { }
        public void ClearBombsOnWin() { }
        public void EnsureMoveAvailable() { }
        public void AddMockupUIItems() { }
        public bool CanAffectOnPop(RectPoint point, RectPoint direction) { return true; }
        public void OnLoadUIMockup() { }
        public void UpdateRainbowView() { }
        public NewPuzzleJson CreateEmptyPuzzle() { return new NewPuzzleJson(); }
        public void NextMove() { }
        public void OnDrag(RectPoint point) { }
        public void OnUp(RectPoint point, Vector3 position) { }
        public void OnDown(RectPoint point, Vector3 position) { }
    }
}
