/*
 * Implements the board's visual effects twice behind one interface. FxController plays sounds,
 * particle effects and DOTween animations, while NullFxController applies the same board changes
 * at once with no animation. Both read and change the board through the EntitiesController
 * singleton, addressing entities by grid point and map layer. FxController runs some callbacks
 * straight away (HelmetFall, Puff) and others only when a tween completes (Slide, PutNewFinish).
 * NullFxController runs every callback it receives synchronously.
 */
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Assets.Scripts.Input;
using State;
using Assets.Scripts.Grid;
using Assets.Scripts.View;
using Assets.MeldeFen.Common.Utils;
using Fx;
using DG.Tweening;

namespace Assets.Scripts.Fx
{
    public class FxController : IFxController
    {
        public void HelmetFall(CatController catController, System.Action callback)
        {
            // The cast throws InvalidCastException unless the cat is a DoubleCatController. The
            // callback runs straight away, without waiting for the helmet animation.
            DoubleCatController doublectl = (DoubleCatController)catController;
            doublectl.PlayHelmetFall(0);
            AbstractMonoView<BoardViewHandler>.Instance.PlayMetal();
            callback();
        }

        public void AddSleepy(RectPoint point)
        {
            // The board change and the save write are both deferred to the completion callback of
            // the nightcap animation.
            Assets.Scripts.View.Attribute.Views.Get<BoardViewHandler>().LaunchNightcap(SimpleSingleton<EntitiesController>.Instance.GetByPoint(point, MapLayer.Top), () =>
            {
                SimpleSingleton<EntitiesController>.Instance.ReplaceWithFixed(point);
                string levelName = Settings.Instance.GetLevelName();
                // Each level name gets its own list, created the first time a sleepy point is
                // recorded for that level.
                if (!InputController.save.sleepyLists.ContainsKey(levelName))
                {
                    InputController.save.sleepyLists.Add(levelName, new Assets.Scripts.Domain.SleepyList());
                }
                // The point is stored as a two-element [X, Y] array, and the whole save is written
                // immediately afterwards.
                InputController.save.sleepyLists[levelName].list.Add(new int[2] { point.X, point.Y });
                StateHolder.Instance.SaveGame();
                MonoBehaviour.print("sleepy added");
            });
        }

        public void Puff(CatController catController, System.Action callback)
        {
            // These values are captured up front because the queued action and the tween callbacks
            // may run after the entity has been reparented and despawned.
            var puff = catController.puff;
            var trans = catController.transform;
            var point = catController.point;
            // Remembers whether the helmet was already gone, so a recreated cat can be put back
            // into that state.
            var withoutHelmet = catController is DoubleCatController && ((DoubleCatController)catController).IsHatTaken();

            // This is queued on the latest step rather than run now. When that step's actions run,
            // a new cat from the same prefab is created at the original point, and a helmetless
            // double cat gets its helmet-fall state restored.
            InputController.Instance.steps.Last().AddAction(delegate
            {
                CatController newCat = SimpleSingleton<EntitiesController>.Instance.CreateMapEntity(point, Singleton<Prefabs>.Instance.GetByName(catController.GetName())) as CatController;
                if (withoutHelmet)
                {
                    MonoBehaviour.print("without helmet");
                    DoubleCatController doublectl = (DoubleCatController)newCat;
                    doublectl.PlayHelmetFall(1);
                    doublectl.SetHatTaken(true);
                }
            });

            puff.Play();
            SimpleSingleton<EntitiesController>.Instance.ReparentByPoint(point, MapLayer.Top);
            // The callback fires before the puff animation finishes, so callers continue while the
            // old cat is still on screen.
            callback();
            AbstractMonoView<BoardViewHandler>.Instance.PlayWoosh();
           
            var sequence = DG.Tweening.DOTween.Sequence();
            // Both tweens move z to its current value, so nothing moves and they act only as
            // timers. After 0.01 s the body and shadow are hidden, and after a further 1 s the
            // transform is returned to CommonPool.
            sequence.Append(puff.transform.DOLocalMoveZ(puff.transform.localPosition.z, 0.01f).OnComplete(() =>
            {
                trans.Find("Body").gameObject.SetActive(false);
                trans.Find("Shadow").gameObject.SetActive(false);
            }));
            sequence.Append(puff.transform.DOLocalMoveZ(puff.transform.localPosition.z, 1));
            sequence.OnComplete(() =>
            {
                PoolManager.Pools["CommonPool"].Despawn(trans);
            });
        }

        public void Slide(MapEntity mapEntity, Vector3 newPosition, System.Action callback, float duration)
        {
            AbstractMonoView<BoardViewHandler>.Instance.PlaySlide();
            mapEntity.transform.DOMove(newPosition, duration).OnComplete(() =>
            {
                callback();
            });
        }

        public void Boom(GunController gunController)
        {
            AbstractMonoView<BoardViewHandler>.Instance.PlayShot();
            gunController.boom.Play();
        }

        public void PutNewFinish(RectPoint prevPoint, RectPoint point, System.Action callback)
        {
            SimpleSingleton<EntitiesController>.Instance.DestroyByPoint(prevPoint, MapLayer.Fin);
            var newFinish = SimpleSingleton<EntitiesController>.Instance.CreateMapEntity(point, Singleton<Prefabs>.Instance.GetByName("Finish"));
            // The new finish starts at the old position so that it can glide to its new cell.
            newFinish.transform.position = GridBuilder.map[prevPoint];

            var seq = DG.Tweening.DOTween.Sequence();
            var pos = GridBuilder.map[point];
            // Duration scales with distance at 300 units per second; for example, cells 600 units
            // apart take 2 s.
            var time = Vector3.Distance(pos, newFinish.transform.position) / 300;
            seq.Append(newFinish.transform.DOMove(pos, time));
            seq.OnComplete(() =>
                {
                    callback();
                }
            );
        }

        public void Disappear(MapEntity mapEntity)
        {
            var point = mapEntity.point;
            // The entity is reparented to the background layer, faded to zero over 0.3 s, and then
            // despawned to CommonPool.
            SimpleSingleton<EntitiesController>.Instance.ReparentByPoint(point, MapLayer.Bg);
            mapEntity.transform.DOFadeTransform(0, 0.3f).OnComplete(() =>
            {
                PoolManager.Pools["CommonPool"].Despawn(mapEntity.transform);
            });
        }
    }

    /// <summary>
    /// Puff destroys the top-layer entity outright instead of pooling it. AddSleepy replaces the
    /// entity with the fixed version but does not record it in the save.
    /// </summary>
    public class NullFxController : IFxController
    {
        public void Puff(CatController catController, System.Action callback)
        {
            var point = catController.point;
            SimpleSingleton<EntitiesController>.Instance.DestroyByPoint(point, MapLayer.Top);
            callback();
        }

        /// <summary>
        /// The duration is ignored, and the entity jumps straight to newPosition.
        /// </summary>
        public void Slide(MapEntity mapEntity, Vector3 newPosition, System.Action callback, float duration = 0.6F)
        {
            mapEntity.transform.position = newPosition;
            callback();
        }

        public void Boom(GunController gunController)
        {

        }

        public void PutNewFinish(RectPoint prevPoint, RectPoint point, System.Action callback)
        {
            callback();
        }

        public void Disappear(MapEntity mapEntity)
        {
            SimpleSingleton<EntitiesController>.Instance.DestroyByPoint(mapEntity.point, MapLayer.Bg);
        }

        public void HelmetFall(CatController catController, System.Action callback)
        {
            callback();
        }

        public void AddSleepy(RectPoint point)
        {
            SimpleSingleton<EntitiesController>.Instance.ReplaceWithFixed(point);
        }
    }
}
