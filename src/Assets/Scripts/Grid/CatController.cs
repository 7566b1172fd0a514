/*
 * Drives a cat piece that blocks cells. It picks eye and pupil sprites for its level and point,
 * animates the pupils, and plays named clips on its Animation component. Jump moves it to a new
 * cell in one of three DOTween shapes, chosen by whether the two RectPoints share a row, a column
 * or neither. The completion callback runs only when the movement finishes. Puff effects go
 * through the InputController singleton's fxController. A second jump, driven frame by frame in
 * Update, starts only when SetPositionVersion arms it and stops once X reaches targetX.
 */
using System;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public class CatController : MapEntity
    {
        /// <summary>
        /// Downward acceleration in units per second squared, subtracted from jumpSpeedY on every
        /// frame of the Update-driven jump.
        /// </summary>
        private float gravity = 13500f;
        public Sequence eyesMotionSequence;
        private tk2dBaseSprite eyes;
        private bool isJumping;
        /// <summary>
        /// Vertical speed for the Update-driven jump. Starting at 2250 and losing 13500 per second,
        /// the cat rises for about 2250/13500 ≈ 0.17 s before it starts to fall.
        /// </summary>
        private float jumpSpeedY = 2250f;
        /// <summary>
        /// Set by SetPositionVersion. directionX is +1 or -1 and decides which comparison in Update
        /// counts as reaching targetX.
        /// </summary>
        private float targetX, directionX, diffX, initX;
        public ParticleSystem puff;
        private tk2dBaseSprite pupils;
        public Transform Selection;
        /// <summary>
        /// Wrapped by SetPositionVersion and invoked once by Update when the target X is reached.
        /// </summary>
        private Action jumpCallback;

        /// <summary>
        /// Built by TweenVersion and set back to null by its OnKill handler.
        /// </summary>
        public Sequence JumpSequence;

        public override bool IsObstacle
        {
            get { return true; }
        }

        public tk2dBaseSprite Pupils
        {
            get { return pupils; }
        }

        /// <summary>
        /// Caches the eyes and pupils sprites. Both stay null when there is no Body/Eyes child, so
        /// later code checks eyes or Pupils before using them. Selection must be assigned, because
        /// EnableHighlight is called here.
        /// </summary>
        private void Awake()
        {
            var eyesTransform = transform.Find("Body/Eyes");
            if (eyesTransform)
                eyes = eyesTransform.GetComponent<tk2dBaseSprite>();
            if (eyesTransform)
                pupils = transform.Find("Body/Eyes/Pupils").GetComponent<tk2dBaseSprite>();

            EnableHighlight(false);
        }

        /// <summary>
        /// base.Init runs first. Then Body and Shadow are switched on, the selection is hidden, and
        /// the eye sprites are reapplied.
        /// </summary>
        public override void Init()
        {
            base.Init();
            transform.Find("Body").gameObject.SetActive(true);
            transform.Find("Shadow").gameObject.SetActive(true);
            EnableHighlight(false);
            Randomize();
        }

        public void PuffOnShot(Action callback)
        {
            Singleton<InputController>.Instance.fxController.Puff(this, callback);
        }

        /// <summary>
        /// Virtual so that DoubleCatController can replace the puff with its helmet fall.
        /// </summary>
        public virtual void PuffOnJumpOver(Action callback)
        {
            Singleton<InputController>.Instance.fxController.Puff(this, callback);
        }

        /// <summary>
        /// Pupils is checked because cats without eyes have no pupils transform.
        /// </summary>
        public override void KillTweens()
        {

            if (Pupils) Pupils.transform.DOKill();
            transform.DOKill();
        }

        /// <summary>
        /// The active state of Selection is also what IsSelected reports.
        /// </summary>
        public void EnableHighlight(bool isEnable)
        {
            Selection.gameObject.SetActive(isEnable);
        }

        /// <summary>
        /// Any running eye sequence is killed first, so only one plays at a time. Its OnKill clears
        /// the field and puts the pupils back at (0,0,-0.05). The steps are: centre in 0.1 s, left
        /// to x=-15 in 0.2 s, a 0.5 s wait, right to x=15 in 0.3 s, another 0.5 s wait, then back
        /// to x=0 in 0.2 s, about 1.8 s in total.
        /// </summary>
        public void EyesMotion()
        {
            if (!eyes) return;

            if (eyesMotionSequence != null) eyesMotionSequence.Kill();

            eyesMotionSequence = DOTween.Sequence();
            eyesMotionSequence.OnKill(() =>
            {
                eyesMotionSequence = null;
                Pupils.transform.localPosition = Vector3.back * 0.05f;
            });

            eyesMotionSequence.Append(Pupils.transform.DOLocalMove(Vector3.back*0.05f, 0.1f));
            eyesMotionSequence.Append(Pupils.transform.DOLocalMoveX(-1.5f*10f, 0.2f));
            eyesMotionSequence.Append(Pupils.transform.DOLocalMoveX(1.5f*10f, 0.3f).SetDelay(0.5f));
            eyesMotionSequence.Append(Pupils.transform.DOLocalMoveX(0.0f*10f, 0.2f).SetDelay(0.5f));
        }

        /// <summary>
        /// FixedCatController instances keep their prefab sprites. settings[0] picks the eyes
        /// variant and settings[1] the pupils variant. For example, values a and b give the eyes
        /// sprite "Eyes"+a and the pupils sprite "Eyes"+a+"Pupils"+b.
        /// </summary>
        private void Randomize()
        {
            if (this is FixedCatController) return;
            var settings = CachedSettings.GetEyesValues(Settings.Instance.GetLevelName(), point);
            var name = "Eyes" + settings[0];
            if (eyes)
                eyes.SetSprite(name);
            if (eyes)
                Pupils.SetSprite(name + "Pupils" + settings[1]);
        }

        /// <summary>
        /// Local Z is set to -5 during the flight. The shared callback puts Z back to 0, plays the
        /// landing clip and then calls callback, which must not be null. A same-row move uses
        /// TweenVersion's arc. A same-column move uses two vertical tweens. Any other move, such as
        /// a diagonal, tweens X linearly while Y eases alongside.
        /// </summary>
        public void Jump(Vector3 newPosition, RectPoint p1, RectPoint p2, Action callback, float duration = 0.25f)
        {
            JumpStartSound();
            transform.SetLocalZ(-5f);
            TweenCallback tweenCallback = () =>
            {
                transform.SetLocalZ(0f);
                JumpEndSound();
                callback.Invoke();
            };
            if (p1.Y == p2.Y)
            {
                TweenVersion(newPosition, tweenCallback, duration);
                return;
            }

            // Each half lasts duration/2. For example, from y=0 to y=300 the first tween reaches
            // 150 with InCirc and the second reaches 300 with OutBack, which overshoots briefly
            // before settling.
            if (p1.X == p2.X)
            {
                var startY = transform.position.y;
                var fromUp = DOTween.Sequence();
                var dur = duration/2;
                var disY = newPosition.y - startY;
                fromUp.Append(transform.DOMoveY(newPosition.y - disY/2f, dur).SetEase(Ease.InCirc));
                fromUp.Append(transform.DOMoveY(newPosition.y, dur).SetEase(Ease.OutBack).OnComplete(tweenCallback));
                return;
            }

            // Both tweens last the full duration and run together through Join. startY2 + disY2
            // equals newPosition.y, and the callback is attached to the X tween.
            var jumpSequence = DOTween.Sequence();
            var startY2 = transform.position.y;
            var disY2 = newPosition.y - startY2;
            var ySequence = DOTween.Sequence();
            ySequence.Append(transform.DOMoveY(startY2 + disY2, duration).SetEase(Ease.OutFlash));
            jumpSequence.Append(transform.DOMoveX(newPosition.x, duration).SetEase(Ease.Linear).OnComplete(tweenCallback));
            jumpSequence.Join(ySequence);
        }

        /// <summary>
        /// X moves linearly for the whole duration. Y rises 200 units in the first half and returns
        /// to startY in the second, so the cat lands at the height it started from. Jump uses this
        /// for same-row moves.
        /// </summary>
        public void TweenVersion(Vector3 newPosition, TweenCallback tweenCallback, float duration)
        {
            JumpSequence = DOTween.Sequence();
            JumpSequence.OnKill(() => { JumpSequence = null; });

            var startY = transform.position.y;
            var upDownSequence = DOTween.Sequence();
            var dur = duration/2;
            upDownSequence.Append(transform.DOMoveY(startY + 200f, dur).SetEase(Ease.OutFlash));
            upDownSequence.Append(transform.DOMoveY(startY, dur).SetEase(Ease.InFlash));

            JumpSequence.Append(transform.DOMoveX(newPosition.x, duration).SetEase(Ease.Linear).OnComplete(tweenCallback));
            JumpSequence.Join(upDownSequence);
        }

        public void Squeeze()
        {
            GetComponent<Animation>().Play("CatSqueeze");
        }

        public void WarmUpPuff()
        {
            puff.Play();
        }

        public void Idle()
        {
            GetComponent<Animation>().Play("CatIdle");
        }

        /// <summary>
        /// Plays the CatJumpStart animation clip. Jump calls it before any tween starts.
        /// </summary>
        public void JumpStartSound()
        {
            GetComponent<Animation>().Play("CatJumpStart");
        }

        /// <summary>
        /// Plays the CatJumpEnd animation clip from Jump's completion callback.
        /// </summary>
        public void JumpEndSound()
        {
            GetComponent<Animation>().Play("CatJumpEnd");
        }

        /// <summary>
        /// Arms the frame-driven jump: it records the target X and the direction and wraps the
        /// callback. Update then moves the cat until X passes the target.
        /// </summary>
        private void SetPositionVersion(Vector3 newPosition, TweenCallback tweenCallback)
        {
            jumpCallback = () => { tweenCallback.Invoke(); };
            targetX = newPosition.x;
            diffX = targetX - transform.position.x;
            initX = transform.position.x;
            directionX = targetX > transform.position.x ? 1 : -1;
            isJumping = true;
        }

        /// <summary>
        /// The target test happens before the move, so the callback fires on the first frame after
        /// X has reached targetX. Each frame moves by (1500, jumpSpeedY)·deltaTime. At 60 fps the
        /// first frame adds 25 to X and 37.5 to Y, then jumpSpeedY drops by 225.
        /// </summary>
        private void Update()
        {
            if (!isJumping) return;
            var isTargetReached = directionX > 0
                ? transform.position.x >= targetX
                : transform.position.x <= targetX;
            if (isTargetReached)
            {
                if (isJumping)
                {
                    jumpCallback.Invoke();
                    isJumping = false;
                }
                return;
            }
            var speed = new Vector2(1500f, 0);
            var v = new Vector2(speed.x, speed.y + jumpSpeedY);
            var newPosition = transform.position + ((Vector3) (v*Time.deltaTime));
            transform.position = newPosition;
            jumpSpeedY -= gravity*Time.deltaTime;
        }

        /// <summary>
        /// The scripted eye motion is stopped first. Each call then moves the pupils 5·deltaTime of
        /// the remaining distance toward newPos, about 8% per call at 60 fps, so the motion slows
        /// as it nears the target.
        /// </summary>
        public void SetPupilsLerp(Vector3 newPos)
        {
            if (eyesMotionSequence != null) eyesMotionSequence.Kill();
            if (Pupils)
                Pupils.transform.localPosition = Vector3.Lerp(Pupils.transform.localPosition, newPos, 5.0f*Time.deltaTime);
        }

        /// <summary>
        /// Tweens the pupils to newPos over 0.3 s. It leaves any running eyesMotionSequence alone.
        /// </summary>
        public void ResetPupils(Vector3 newPos)
        {
            if (Pupils)
                Pupils.transform.DOLocalMove(newPos, 0.3f);
        }

        public bool IsSelected()
        {
            return Selection.gameObject.activeSelf;
        }
    }
}
