/*
 * Runs a three-stage tutorial driven by swap events. The constructor instantiates the instructor,
 * finger and mask prefabs into the controller. StartStep1 reads them through _controller, sets
 * allowChecks to false, fills AllowedPoints with only (2,5) and (2,4) and waits for that swap.
 * StartStep2 changes the text, removes the finger and mask, restores allowChecks and waits for any
 * swap, after which StartFinalStep removes the instructor.
 */
namespace MeldeFen.Match3.Code.Tutorial
{
	using System.Collections.Generic;
    using Assets.MeldeFen.Match3;
    using Gamelogic.Extensions;
    using Gamelogic.Extensions.Algorithms;
    using Gamelogic.Grids;
    using UnityEngine;

    public class LearnAboutSnowAndBlackies : AbstractTutorial
    {
        public LearnAboutSnowAndBlackies (TutorialController controller) : base (controller)
        {
            // load prefabs
            controller.Instructor = Object.Instantiate(Singleton<M3Prefabs>.Instance.instructorBlock);
            controller.Finger = Object.Instantiate<FingerController>(Singleton<M3Prefabs>.Instance.instructorFinger);
            controller.Mask = Object.Instantiate<Transform>(Singleton<M3Prefabs>.Instance.instructorMask);
        }

        public void StartStep1()
        {
            // init
            _controller.Instructor.SetPosition(new Vector3(0, 1278f, 0));
            _controller.Instructor.SetText("learn_snow_1");

            var points = new List<RectPoint> { new RectPoint(2, 5), new RectPoint(2, 4) };
            _controller.Mask.position = M3Core.map[points[1]];

            M3Core.allowChecks = false;
            _controller.Finger.Move(points[0], points[1]);

            M3Core.AllowedPoints.Clear();
            M3Core.AllowedPoints.AddRange(points);
            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                // The pair matches in either order; other swaps are ignored here.
                if ((p1.Equals(points[0]) && p2.Equals(points[1])) || (p2.Equals(points[0]) && p1.Equals(points[1])))
                {
                    StartStep2();
                }
            });
        }

        private void StartStep2()
        {
            _controller.Instructor.SetText("learn_snow_2");
            _controller.Instructor.SetWorried();
            Object.Destroy(_controller.Finger.gameObject);
            Object.Destroy(_controller.Mask.gameObject);
            M3Core.allowChecks = true;
            M3Core.AllowedPoints.Clear();
            // Clearing before adding drops the step 1 listener, so a later swap of the same pair
            // does not call StartStep2 again.
            M3Core.OnSwapListeners.Clear();

            // No check on p1 or p2: the first swap of any cells ends the tutorial.
            M3Core.OnSwapListeners.Add((p1, p2) => { StartFinalStep(); });
        }

        private void StartFinalStep()
        {
            M3Core.AllowedPoints.Clear();
            M3Core.OnSwapListeners.Clear();
            Object.Destroy(_controller.Instructor.gameObject);
        }
    }
}
