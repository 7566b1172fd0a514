/*
 * Implements ILocalizationProvider by forwarding every key unchanged to
 * Constants.GetPlatformDependentLocalization and returning its string; it holds no state of its
 * own.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Core;
using MeldeFen.Match3.Code.Localization;
using MeldeFen.Match3.Code.Puzzle;
using MeldeFen.Match3.Code.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using UnityEngine;
using View.M3.Items;

namespace Assets.Scripts.View
{
    public class BlackiesLocalizationProvider : ILocalizationProvider
    {
        public string Get(string key)
        {
            return Constants.GetPlatformDependentLocalization(key);
        }
    }
}
