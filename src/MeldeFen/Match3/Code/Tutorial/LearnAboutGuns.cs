/*
 * Guides one swap on the board and then tears the tutorial down. The constructor instantiates the
 * instructor, finger and mask prefabs into the controller. StartStep1 then reads them through
 * _controller, positions the mask on cell (7,11), stretches it to 575 by 1725 over one second and
 * registers a swap listener. Only the swap between (8,11) and (7,11) triggers StartFinalStep,
 * which destroys all three objects and sets allowChecks back to true.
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

    public class LearnAboutGuns : AbstractTutorial
    {
        private tk2dUIMask _mask;

        public LearnAboutGuns (TutorialController controller) : base (controller)
        {
            // load prefabs
            controller.Instructor = Object.Instantiate(Singleton<M3Prefabs>.Instance.instructorBlock);
            controller.Finger = Object.Instantiate<FingerController>(Singleton<M3Prefabs>.Instance.instructorFinger);
            controller.Mask = Object.Instantiate<Transform>(Singleton<M3Prefabs>.Instance.instructorMask);
        }

        public void StartStep1()
        {
            // init
            _controller.Instructor.SetWinking();
            _controller.Instructor.SetPosition(new Vector3(0, 268, 0));
            _controller.Instructor.SetText("learn_guns");

            var points = new List<RectPoint> { new RectPoint(8, 11), new RectPoint(7, 11) };
            _controller.Mask.position = M3Core.map[points[1]];
            _mask = _controller.Mask.GetComponentInChildren<tk2dUIMask>();

            DOTween.To
            (
                () => _mask.size,
                (value) =>
                {
                    _mask.size = value;
                    _mask.Build();

                },
                new Vector2(575f, 1725), 1f
            );

            // allowChecks stays false for the whole guided swap and is restored only in
            // StartFinalStep.
            M3Core.allowChecks = false;
            _controller.Finger.Move(points[0], points[1]);

            M3Core.AllowedPoints.Clear();
            M3Core.AllowedPoints.AddRange(points);
            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                // Matches the pair in either order; any other swap is ignored.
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
            // Clears every swap listener, which also removes this step's own listener so later
            // swaps no longer reach this teardown.
            M3Core.OnSwapListeners.Clear();
            Object.Destroy(_controller.Instructor.gameObject);
            M3Core.allowChecks = true;
        }
    }
}
