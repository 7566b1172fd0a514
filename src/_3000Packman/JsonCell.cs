/*
 * Plain data for one cell: grid coordinates, a visibility flag and a list of mechanic names.
 */
using System.Collections.Generic;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;


namespace _3000Packman
{
    public class JsonCell
    {
        public int x;
        public int y;
        public bool isVisible;
        public List<string> mechanics;
    }


}
