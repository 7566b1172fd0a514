/*
 * A cat wearing a helmet spawned from the CommonPool. The first hop over it plays the helmet fall
 * instead of a puff and marks the hat as taken. When the fx controller is the concrete
 * Fx.FxController, an action is also added to the last undo step. That action finds the cat on the
 * Top layer at its point, plays the fall backwards and clears the flag. Later hops fall through to
 * the base puff, and Init restores the helmet and clears the flag.
 */
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.Input;
using Assets.Scripts.Undo;
using Assets.Scripts.Utils;
using Gamelogic.Extensions;
using PathologicalGames;
using System;
using System.Linq;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public class DoubleCatController : CatController
    {
        private Animation helmet;
        private bool hatTaken;

        public override void PuffOnJumpOver(Action callback)
        {
            if (!hatTaken)
            {
                Singleton<InputController>.Instance.fxController.HelmetFall(this, callback);
                SetHatTaken(true);
                if (Singleton<InputController>.Instance.fxController is Fx.FxController)
                {
                    var last = Singleton<InputController>.Instance.steps.Last();
                    // The point is copied so the undo lambda looks the cat up at that cell when it
                    // runs, rather than holding this instance.
                    var p = point;
                    last.AddAction(() =>
                    {
                        var catController = SimpleSingleton<EntitiesController>.Instance.GetByPoint(p, MapLayer.Top) as DoubleCatController;
                        catController.PlayHelmetFallBackwards();
                        catController.SetHatTaken(false);
                    });
                }
                return;
            }
            base.PuffOnJumpOver(callback);
        }

        public void SetHatTaken(bool isHatTaken)
        {
            hatTaken = isHatTaken;
        }

        public override void Init()
        {
            base.Init();
            CreateHelmet();
            hatTaken = false;
        }

        /// <summary>
        /// A new helmet is spawned only when none is held. Either way the helmet is parented under
        /// Body, scaled by GridBuilder.scale, placed at (0,89,0.1) and posed at frame 0 of
        /// HelmetFalling.
        /// </summary>
        private void CreateHelmet()
        {
            if (helmet == null)
            {
                helmet =
                    PoolManager.Pools["CommonPool"]
                               .Spawn(Singleton<Prefabs>.Instance.helmet)
                               .GetComponent<Animation>();
            }
            helmet.transform.localScale = GridBuilder.scale;
            helmet.transform.parent = transform.Find("Body");
            helmet.transform.SetLocalXYZ(0f, 89f, 0.1f);
            helmet.GetClip("HelmetFalling").SampleAnimation(helmet.gameObject, 0f);
        }

        /// <summary>
        /// Starts HelmetFalling at time 1 with speed -5, so the clip plays in reverse from second 1
        /// to 0 in 0.2 s.
        /// </summary>
        public void PlayHelmetFallBackwards()
        {
            print("play backwards");
            CreateHelmet();
            helmet["HelmetFalling"].time = 1f;
            helmet["HelmetFalling"].speed = -5f;
            helmet.Play("HelmetFalling");
        }

        /// <summary>
        /// Detaches the helmet and clears the field so the next CreateHelmet spawns a fresh one.
        /// The detached helmet goes back to the pool after 1 s.
        /// </summary>
        public void PlayHelmetFall(float time = 0f)
        {
            helmet.transform.parent = null;
            helmet["HelmetFalling"].time = time;
            helmet["HelmetFalling"].speed = 1f;
            helmet.Play("HelmetFalling");
            var fallingHelmet = helmet;
            helmet = null;
            Timer.Instance.DoAfterTime(1f,
                () => PoolManager.Pools["CommonPool"].Despawn(fallingHelmet.transform));
        }

        public bool IsHatTaken()
        {
            return hatTaken;
        }
    }
}
