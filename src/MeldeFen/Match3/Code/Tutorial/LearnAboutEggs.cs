/*
 * Runs a three-stage guided tutorial on the board. The constructor instantiates the instructor,
 * mask and finger prefabs into the controller, and StartStep1 must run afterwards because it reads
 * them back through _controller. StartStep1 waits for one swap, and that swap calls StartStep2.
 * StartStep2 removes the finger and mask and switches to a press listener. The next press calls
 * StartFinalStep, which removes the instructor.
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

    public class LearnAboutEggs : AbstractTutorial
    {
        private tk2dUIMask _mask;

        public LearnAboutEggs (TutorialController controller) : base (controller)
        {
            // load prefabs
            controller.Instructor = Object.Instantiate(Singleton<M3Prefabs>.Instance.instructorBlock);
            controller.Mask = Object.Instantiate<Transform>(Singleton<M3Prefabs>.Instance.instructorMask);
            controller.Finger = Object.Instantiate<FingerController>(Singleton<M3Prefabs>.Instance.instructorFinger);
        }

        public void StartStep1()
        {
            // init
            _controller.Instructor.SetPenguin();
            _controller.Instructor.SetPosition(new Vector3(0, 235f));
            _controller.Instructor.SetText("learn_eggs_1");

            var points = new List<RectPoint> { new RectPoint(3, 7), new RectPoint(3, 6) };
            _controller.Mask.position = M3Core.map[points[1]];
            _mask = _controller.Mask.GetComponentInChildren<tk2dUIMask>();

           // Tweens the mask from its current size to 575 by 575 over one second, rebuilding it on
           // each update.
           DOTween.To
            (
                () => _mask.size,
                (value) =>
                {
                    _mask.size = value;
                    _mask.Build();

                },
                new Vector2(575f, 575f), 1f
            );

            M3Core.allowChecks = false;
            _controller.Finger.Move(points[0], points[1]);

            // Cleared first so that only these two cells remain in the list.
            M3Core.AllowedPoints.Clear();
            M3Core.AllowedPoints.AddRange(points);
            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                // Order-independent: a swap reported as (3,6),(3,7) counts the same as
                // (3,7),(3,6); any other swap leaves the tutorial in step 1.
                if ((p1.Equals(points[0]) && p2.Equals(points[1])) || (p2.Equals(points[0]) && p1.Equals(points[1])))
                {
                    StartStep2();
                }
            });
        }

        private void StartStep2()
        {
            Object.Destroy(_controller.Finger.gameObject);
            Object.Destroy(_controller.Mask.gameObject);
            _controller.Instructor.SetText("learn_eggs_2");
            M3Core.AllowedPoints.Clear();
            M3Core.allowChecks = true;
            // Both listener lists are cleared whole, so every listener in them is dropped, not
            // only the ones this class added.
            M3Core.OnSwapListeners.Clear();
            M3Core.OnDownListeners.Clear();
            M3Core.OnDownListeners.Add(StartFinalStep);
        }

        private void StartFinalStep() {
            M3Core.OnDownListeners.Clear();
            Object.Destroy(_controller.Instructor.gameObject);
        }
    }
}
