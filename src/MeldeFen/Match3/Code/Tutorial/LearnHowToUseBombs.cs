/*
 * Runs a three-stage bomb tutorial. The constructor instantiates the instructor, finger and mask
 * prefabs into the controller. StartStep1 centres the mask on (3,3), grows it to 345 by 575 and
 * waits for the swap between (4,3) and (3,3). That swap calls StartStep2, which slides the
 * instructor and mask, shrinks the mask to 345 by 345 over cell (3,1), replaces the finger with a
 * one-point hint and opens four cells. The next swap of any kind calls StartFinalStep, which
 * destroys the finger, mask and instructor.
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

    public class LearnHowToUseBombs : AbstractTutorial
    {
        /// <summary>
        /// Set in StartStep1 and reused by the second tween in StartStep2, so StartStep2 relies on
        /// StartStep1 having run first.
        /// </summary>
        private tk2dUIMask _mask;

        public LearnHowToUseBombs (TutorialController controller) : base (controller)
        {
            // load prefabs
            controller.Instructor = Object.Instantiate(Singleton<M3Prefabs>.Instance.instructorBlock);
            controller.Finger = Object.Instantiate<FingerController>(Singleton<M3Prefabs>.Instance.instructorFinger);
            controller.Mask = Object.Instantiate<Transform>(Singleton<M3Prefabs>.Instance.instructorMask);
        }

        public void StartStep1()
        {
            // init
            _controller.Instructor.SetPosition(new Vector3(0, 1234f, 0));
            _controller.Instructor.SetText("learn_bombs_1");

            var points = new List<RectPoint> { new RectPoint(4, 3), new RectPoint(3, 3) };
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
                new Vector2(345f, 575f), 1f
            );

            M3Core.allowChecks = false;
            _controller.Finger.Move(points[0], points[1]);

            M3Core.AllowedPoints.Clear();
            M3Core.AllowedPoints.AddRange(points);
            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                if ((p1.Equals(points[0]) && p2.Equals(points[1])) || (p2.Equals(points[0]) && p1.Equals(points[1])))
                {
                    StartStep2();
                }
            });
        }

        private void StartStep2()
        {
            Vector3 pos = new Vector3(78, 992);
            _controller.Instructor.transform.DOMove(pos, 1.5f);
            _controller.Instructor.SetWinking();
            _controller.Instructor.SetText("learn_bombs_2");
            // The mask is kept and reused for step 2; only the finger is destroyed, and a new one
            // is made below.
            Object.Destroy(_controller.Finger.gameObject);


            RectPoint p = new RectPoint(3, 1);
            _controller.Mask.DOMove(M3Core.map[p], 1f);

            DOTween.To
            (
                () => _mask.size,
                (value) =>
                {
                    _mask.size = value;
                    _mask.Build();

                },
                new Vector2(345, 345), 1f
            );

            // A fresh finger replaces the destroyed one and is stored in the controller, so
            // StartFinalStep destroys this new instance.
            _controller.Finger = Object.Instantiate<FingerController>(Singleton<M3Prefabs>.Instance.instructorFinger);

            _controller.Finger.OnePoint(p);

            M3Core.allowChecks = true;
            M3Core.AllowedPoints.Clear();
            // Four cells are allowed: (3,1) itself plus the cells one step North, West and East of
            // it.
            M3Core.AllowedPoints.AddRange(new[] { p, p + RectPoint.North, p + RectPoint.West , p + RectPoint.East});
            M3Core.OnSwapListeners.Clear();

            // Any swap ends the tutorial; allowChecks was already set to true above, so
            // StartFinalStep does not touch it.
            M3Core.OnSwapListeners.Add((p1, p2) =>
            {
                StartFinalStep();
            });
        }

        private void StartFinalStep()
        {
            Object.Destroy(_controller.Finger.gameObject);
            Object.Destroy(_controller.Mask.gameObject);
            M3Core.AllowedPoints.Clear();
            M3Core.OnSwapListeners.Clear();
            Object.Destroy(_controller.Instructor.gameObject);
        }
    }
}
