using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using PathologicalGames;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    /// <summary>
    /// The pieces on the board by point and layer. It outlives scenes, so each build clears it.
    /// </summary>
    public class EntitiesController
    {
        /// <summary>
        /// The layers that a lookup with MapLayer.Any tries, the top one first.
        /// </summary>
        private static readonly MapLayer[] AnyOrder = {MapLayer.Top, MapLayer.Bg, MapLayer.Fin, MapLayer.HintOverlay};

        private readonly Dictionary<MapLayer, Dictionary<RectPoint, MapEntity>> layers = new Dictionary<MapLayer, Dictionary<RectPoint, MapEntity>>();

        public void Clear()
        {
            layers.Clear();
        }

        public List<MapEntity> GetByLayer(MapLayer layer)
        {
            return Layer(layer).Values.ToList();
        }

        public MapEntity GetByPoint(RectPoint point, MapLayer layer = MapLayer.Any)
        {
            if (layer == MapLayer.Any)
                return AnyOrder.Select(l => GetByPoint(point, l)).FirstOrDefault(e => e != null);
            MapEntity mapEntity;
            return Layer(layer).TryGetValue(point, out mapEntity) ? mapEntity : null;
        }

        /// <summary>
        /// Moves the piece to the point in the registry only; its object stays where it is.
        /// </summary>
        public void MoveToOnlyPoint(RectPoint point, MapEntity mapEntity)
        {
            var layer = Layer(mapEntity.Layer);
            layer.Remove(mapEntity.point);
            mapEntity.point = point;
            layer[point] = mapEntity;
        }

        public MapEntity CreateMapEntity(RectPoint point, MapEntity prefab, JsonPuzzleCell cell = null)
        {
            var mapEntity = PoolManager.Pools["CommonPool"].Spawn(prefab.transform).GetComponent<MapEntity>();
            mapEntity.point = point;
            Layer(mapEntity.Layer)[point] = mapEntity;
            mapEntity.transform.position = GridBuilder.map[point];
            mapEntity.transform.localScale = GridBuilder.scale;
            mapEntity.transform.localEulerAngles = new Vector3(0f, 0f, cell == null ? 0f : cell.arrowAngle);
            mapEntity.Init();
            mapEntity.UpdateView();
            return mapEntity;
        }

        /// <summary>
        /// Takes the piece out of the registry and leaves its object to the caller.
        /// </summary>
        public void ReparentByPoint(RectPoint point, MapLayer layer)
        {
            Layer(layer).Remove(point);
        }

        public void DestroyByPoint(RectPoint point, MapLayer layer)
        {
            var mapEntity = GetByPoint(point, layer);
            if (mapEntity == null) return;
            Layer(mapEntity.Layer).Remove(point);
            PoolManager.Pools["CommonPool"].Despawn(mapEntity.transform);
        }

        public void ReplaceWithFixed(RectPoint point)
        {
            DestroyByPoint(point, MapLayer.Top);
            CreateMapEntity(point, Singleton<Prefabs>.Instance.GetByName("FixedCat"));
        }

        private Dictionary<RectPoint, MapEntity> Layer(MapLayer layer)
        {
            Dictionary<RectPoint, MapEntity> entities;
            if (!layers.TryGetValue(layer, out entities))
            {
                entities = new Dictionary<RectPoint, MapEntity>();
                layers.Add(layer, entities);
            }
            return entities;
        }
    }
}
