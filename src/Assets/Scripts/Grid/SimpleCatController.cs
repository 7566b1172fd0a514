/*
 * Cat controller that adds nothing and uses CatController's behaviour unchanged.
 */
using MeldeFen.TK2DEasyBinding;
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;

namespace Assets.Scripts.Grid
{
    public class SimpleCatController : CatController
    {
    }
}
