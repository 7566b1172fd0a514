/*
 * Teaches a first swap in three stages. The constructor instantiates the instructor, finger and
 * mask prefabs into the controller. StartStep1 reads them through _controller, places the mask on
 * cell (3,3), sets allowChecks to false and waits for the swap between (4,3) and (3,3). StartStep2
 * then removes the finger and mask, turns allowChecks back on and waits for any swap, which calls
 * StartFinalStep to remove the instructor.
 */
namespace MeldeFen.Match3.Code.Tutorial
{
	using System.Collections.Generic;
    using Assets.MeldeFen.Match3;
    using Gamelogic.Extensions;
    using Gamelogic.Extensions.Algorithms;
    using Gamelogic.Grids;
    using UnityEngine;

    public class LearnHowToMatch3 : AbstractTutorial
    {
        public LearnHowToMatch3 (TutorialController controller) : base (controller)
        {
            // load prefabs
            controller.Instructor = Object.Instantiate(Singleton<M3Prefabs>.Instance.instructorBlock);
            controller.Finger = Object.Instantiate<FingerController>(Singleton<M3Prefabs>.Instance.instructorFinger);
            controller.Mask = Object.Instantiate<Transform>(Singleton<M3Prefabs>.Instance.instructorMask);
        }

        public void StartStep1()
        {
            // init
            _controller.Instructor.SetPosition(new Vector3(0, 1165, 0));
            _controller.Instructor.SetText("learn_match3_1");

            var points = new List<RectPoint> { new RectPoint(4, 3), new RectPoint(3, 3) };
            _controller.Mask.position = M3Core.map[points[1]];

            M3Core.allowChecks = false;
            _controller.Finger.Move(points[0], points[1]);

            M3Core.AllowedPoints.Clear();
            M3Core.AllowedPoints.AddRange(points);
            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                // Either order of the two cells matches; any other swap is ignored.
                if ((p1.Equals(points[0]) && p2.Equals(points[1])) || (p2.Equals(points[0]) && p1.Equals(points[1])))
                {
                    StartStep2();
                }
            });
        }

        private void StartStep2()
        {
            _controller.Instructor.SetText("learn_match3_2");
            _controller.Instructor.SetWinking();
            Object.Destroy(_controller.Finger.gameObject);
            Object.Destroy(_controller.Mask.gameObject);
            M3Core.allowChecks = true;
            M3Core.AllowedPoints.Clear();
            // Clearing here drops the step 1 listener before the new one is added, so the list
            // never holds both.
            M3Core.OnSwapListeners.Clear();

            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                StartFinalStep();
            });
        }

        private void StartFinalStep()
        {
            M3Core.AllowedPoints.Clear();
            // Clears the swap listeners, including the one that called this method.
            M3Core.OnSwapListeners.Clear();
            Object.Destroy(_controller.Instructor.gameObject);
        }
    }
}
