/*
 * Declares the board controller. It receives touches through ITouchHandler and drives the match-3
 * rules: hint and shake waiting, pops and bomb creation, board checks, win cleanup, and puzzle
 * loading. It also handles editor mockup support and exposes the token makers, folder names and
 * Side.
 */
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Grids;
using System;
using System.Collections.Generic;
using static M3Core;
using Assets.Scripts.Json;

namespace MeldeFen.Match3.Code.Control
{
    /// <summary>
    /// IControl provides access to methods that handle(swap, pop, tick) tokens.
    /// </summary>
    public interface IControl : ITouchHandler
    {
        void SetUpWaitingForShake();
        void StopHintAnimation();
        void StopWaitingForHint();

        void OnFixedUpdate();
        
        /// <summary>
        /// CreateBomb takes the matched tokens, the host token and a collateralBombs list, while
        /// IsCreatesBomb tests the same list and host without that third argument.
        /// </summary>
        AbstractBomb CreateBomb(List<AbstractToken> list, AbstractToken host, 
                List<AbstractToken> collateralBombs);
        bool IsCreatesBomb(List<AbstractToken> list, AbstractToken host);
        float GetDelayToToken(AbstractToken t1, AbstractToken t2, PopContext ctx);
        /// <summary>
        /// keepFixedColors defaults to false, so a bare call passes false.
        /// </summary>
        void RemoveMatchesBy3(bool keepFixedColors = false);
        bool IsGoodBoard();
        void Update_Pop();
        void Clear();
        void ResetCheck();
        string FolderName { get; }
        /// <summary>
        /// Token makers come as name and factory pairs, each Func returning an AbstractToken.
        /// </summary>
        IEnumerable<KeyValuePair<string, Func<AbstractToken>>> TokenMakers { get; }
        string NodesFolder { get; }
        int Side { get; }

        void OnPuzzleLoaded();

        void OnTokenSelected(RectPoint point, bool value);
        void ClearBombsOnWin();
        void EnsureMoveAvailable();
        void AddMockupUIItems();
        bool CanAffectOnPop(RectPoint point, RectPoint direction);
        void OnLoadUIMockup();
        void UpdateRainbowView();
        NewPuzzleJson CreateEmptyPuzzle();
        int[] GetSpriteIds(tk2dBaseSprite sprite);
        string[] GetTileNames();
        void NextMove();
    }
}
