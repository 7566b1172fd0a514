/*
 * Arrow that is made fully visible on Init and hands its removal to the fx controller of the
 * InputController singleton.
 */
using DG.Tweening;
using UnityEngine;
using Gamelogic.Grids;
using MeldeFen.TK2DEasyBinding;

namespace Assets.Scripts.Grid
{
    public class SimpleArrowController : ArrowController
    {
        public void Disappear()
        {
            Gamelogic.Extensions.Singleton<InputController>.Instance.fxController.Disappear(this);
        }

        public override void Init()
        {
            Constants.FadeTransformNow(this.transform, 1);
        }
    }
}
