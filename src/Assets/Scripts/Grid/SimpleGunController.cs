/*
 * Gun controller that keeps GunController's behaviour but returns an empty postfix from
 * GetPostfix.
 */
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using Gamelogic.Grids;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;

namespace Assets.Scripts.Grid
{
    public class SimpleGunController : GunController
    {
        public override string GetPostfix()
        {
            return string.Empty;
        }
    }
}
