/*
 * Guides a single swap between cells (3,10) and (3,9), then removes the tutorial objects. The
 * constructor instantiates the instructor, finger and mask prefabs into the controller, and
 * StartStep1 reads them through _controller. It places the instructor and mask, starts the finger
 * moving, fills AllowedPoints with only the two cells and registers a swap listener. That listener
 * calls StartFinalStep once the matching pair is swapped.
 */
namespace MeldeFen.Match3.Code.Tutorial
{
	using System.Collections.Generic;
    using Assets.MeldeFen.Match3;
    using DG.Tweening;
    using Gamelogic.Extensions;
    using Gamelogic.Extensions.Algorithms;
    using Gamelogic.Grids;
    using UnityEngine;

    public class LearnAboutSilverTiles : AbstractTutorial
    {
        private tk2dUIMask _mask;

        public LearnAboutSilverTiles (TutorialController controller) : base (controller)
        {
            // load prefabs
            controller.Instructor = Object.Instantiate(Singleton<M3Prefabs>.Instance.instructorBlock);
            controller.Finger = Object.Instantiate<FingerController>(Singleton<M3Prefabs>.Instance.instructorFinger);
            controller.Mask = Object.Instantiate<Transform>(Singleton<M3Prefabs>.Instance.instructorMask);
        }

        public void StartStep1()
        {
            // init
            _controller.Instructor.SetPosition(new Vector3(0, 800, 0));
            _controller.Instructor.SetText("learn_silver_tiles");

            var points = new List<RectPoint> { new RectPoint(3, 10), new RectPoint(3, 9) };
            _controller.Mask.position = M3Core.map[points[1]];
            _mask = _controller.Mask.GetComponentInChildren<tk2dUIMask>();

            M3Core.allowChecks = false;
            _controller.Finger.Move(points[0], points[1]);

            // Cleared first so no cells from earlier state remain beside the two added.
            M3Core.AllowedPoints.Clear();
            M3Core.AllowedPoints.AddRange(points);
            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                // Either order of the pair counts; other swaps keep the tutorial waiting.
                if ((p1.Equals(points[0]) && p2.Equals(points[1])) || (p2.Equals(points[0]) && p1.Equals(points[1])))
                {
                    StartFinalStep();
                }
            });
        }

        private void StartFinalStep()
        {
            Object.Destroy(_controller.Finger.gameObject);
            Object.Destroy(_controller.Mask.gameObject);
            M3Core.AllowedPoints.Clear();
            M3Core.OnSwapListeners.Clear();
            Object.Destroy(_controller.Instructor.gameObject);
            // Set back to true last, after the tutorial objects and lists are cleared.
            M3Core.allowChecks = true;
        }
    }
}
