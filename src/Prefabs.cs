/*
 * Singleton holding prefab references assigned in the scene: sprites, grid cells and map entities,
 * plus a list searched by object name.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Grid;
using Gamelogic.Extensions;
using UnityEngine;

public class Prefabs : Singleton<Prefabs>
{

    public tk2dSprite dot;
    public tk2dSprite solutionPin;
    public tk2dSprite star;
    public tk2dSprite crown;
    public tk2dSprite coin;
    public tk2dSprite hint;
    public tk2dSprite life;
    public tk2dSprite nightcap;
    public Transform tutorialFinger;
    public Transform helmet;

    public Assets.Scripts.Grid.CellController cell;
    public Assets.Scripts.Grid.CellController hexCell;
    public Transform hexGridPart;

    public MapEntity cat;
    public MapEntity finish;
    public MapEntity arrow;
    public MapEntity fixedArrow;
    public MapEntity fixedCat;
    public MapEntity doubleCat;
    public MapEntity gun;
    public MapEntity heavyGun;
    public MapEntity hintArrow;


    public List<MapEntity> mapEntities;

    /// <summary>
    /// Linear, case-sensitive search on the GameObject name that returns null when nothing matches;
    /// "SimpleGun" is mapped to "Gun" first, so both names give the same entity.
    /// </summary>
    public MapEntity GetByName(string mapEntityName)
    {
        if (mapEntityName.Equals("SimpleGun"))
        {
            mapEntityName = "Gun";
        }
        return mapEntities.Find((e) => e.name.Equals(mapEntityName));
    }
}
