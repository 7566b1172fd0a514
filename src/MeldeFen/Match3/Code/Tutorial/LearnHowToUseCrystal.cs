/*
 * Guides one swap between cells (4,5) and (4,4), then tears the tutorial down. The constructor
 * instantiates the instructor, finger and mask prefabs into the controller. StartStep1 reads them
 * through _controller, places the mask on (4,4), sets allowChecks to false, keeps only the two
 * cells in AllowedPoints and registers a swap listener. The matching swap calls StartFinalStep,
 * which destroys all three objects and restores allowChecks.
 */
namespace MeldeFen.Match3.Code.Tutorial
{
	using System.Collections.Generic;
    using Assets.MeldeFen.Match3;
    using Gamelogic.Extensions;
    using Gamelogic.Extensions.Algorithms;
    using Gamelogic.Grids;
    using UnityEngine;

    public class LearnHowToUseCrystal : AbstractTutorial
    {
        private tk2dUIMask _mask;

        public LearnHowToUseCrystal (TutorialController controller) : base (controller)
        {
            // load prefabs
            controller.Instructor = Object.Instantiate(Singleton<M3Prefabs>.Instance.instructorBlock);
            controller.Finger = Object.Instantiate<FingerController>(Singleton<M3Prefabs>.Instance.instructorFinger);
            controller.Mask = Object.Instantiate<Transform>(Singleton<M3Prefabs>.Instance.instructorMask);
        }

        public void StartStep1()
        {
            // init
            _controller.Instructor.SetPosition(new Vector3(0, 1245f, 0));
            _controller.Instructor.SetText("learn_crystal");
            
            var points = new List<RectPoint> { new RectPoint(4, 5), new RectPoint(4, 4) };
            _controller.Mask.position = M3Core.map[points[1]];
            _mask = _controller.Mask.GetComponentInChildren<tk2dUIMask>();

            M3Core.allowChecks = false;
            _controller.Finger.Move(points[0], points[1]);

            M3Core.AllowedPoints.Clear();
            M3Core.AllowedPoints.AddRange(points);
            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                // The pair counts in either order; other swaps are ignored.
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
            // Clears every swap listener, including the one that called this method, so it fires
            // only once.
            M3Core.OnSwapListeners.Clear();
            Object.Destroy(_controller.Instructor.gameObject);
            M3Core.allowChecks = true;
        }
    }
}
