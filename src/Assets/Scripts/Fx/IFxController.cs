/*
 * Declares the visual effects played on cats, guns, map entities and grid points; Puff, Slide,
 * PutNewFinish and HelmetFall take an Action callback, while Boom, Disappear and AddSleepy take
 * none.
 */
using System;
using Assets.Scripts.Grid;
using UnityEngine;
using Gamelogic.Grids;

namespace Assets.Scripts.Fx {
    public interface IFxController {
        void Puff(CatController catController, Action callback);
        void Slide(MapEntity mapEntity, Vector3 newPosition, Action callback, float duration);
        void Boom(GunController gunController);
        void PutNewFinish(RectPoint prevPoint, RectPoint point, Action callback);
        void Disappear(MapEntity mapEntity);
        void HelmetFall(CatController catController, Action callback);
        void AddSleepy(RectPoint point);
    }
}
