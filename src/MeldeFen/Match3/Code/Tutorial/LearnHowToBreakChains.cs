/*
 * Guides one swap between cells (7,5) and (6,5) and then removes the tutorial. The constructor
 * instantiates the instructor, finger and mask prefabs into the controller. StartStep1 reads them
 * through _controller to place the instructor and mask and to start the finger moving between the
 * cells. It also sets allowChecks to false, keeps only the two cells in AllowedPoints and
 * registers a swap listener that calls StartFinalStep on the matching swap.
 */
namespace MeldeFen.Match3.Code.Tutorial
{
	using System.Collections.Generic;
    using Assets.MeldeFen.Match3;
    using Gamelogic.Extensions;
    using Gamelogic.Extensions.Algorithms;
    using Gamelogic.Grids;
    using UnityEngine;

    public class LearnHowToBreakChains : AbstractTutorial
    {
        private tk2dUIMask _mask;

        public LearnHowToBreakChains (TutorialController controller) : base (controller)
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
            _controller.Instructor.SetText("learn_chains");

            var points = new List<RectPoint> { new RectPoint(7, 5), new RectPoint(6, 5) };
            _controller.Mask.position = M3Core.map[points[1]];
            _mask = _controller.Mask.GetComponentInChildren<tk2dUIMask>();

            M3Core.allowChecks = false;
            _controller.Finger.Move(points[0], points[1]);

            // Cleared before AddRange so only the two shown cells are in the list.
            M3Core.AllowedPoints.Clear();
            M3Core.AllowedPoints.AddRange(points);
            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                // Order-independent test: (6,5),(7,5) matches as well as (7,5),(6,5).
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
            // allowChecks is restored after the objects are destroyed and both lists cleared.
            M3Core.allowChecks = true;
        }
    }
}
