/*
 * Finish cell on the Fin layer. Init shows exactly one of its three star children, chosen by
 * Settings.solutionVariant.
 */
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Grids;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public class FinishController : MapEntity
    {
        public override MapLayer Layer
        {
            get { return MapLayer.Fin; }
        }

        public override void Init()
        {
            var starsTransform = transform.Find("Stars");
            // solutionVariant is used as 0-based: 0, 1 or 2 shows star "1", "2" or "3". Any other
            // value makes the index below go out of range.
            var solutionVariant = Settings.Instance.solutionVariant + 1;
            var transforms = new[]
                {
                    starsTransform.Find("1"),
                    starsTransform.Find("2"),
                    starsTransform.Find("3")
                };
            for (int i = 0; i < transforms.Length; i++)
                transforms[i].gameObject.SetActive(false);
            transforms[solutionVariant - 1].gameObject.SetActive(true);
        }
    }
}
