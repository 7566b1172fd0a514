/*
 * A component that stores a flat hex grid point for its GameObject.
 */
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Grids;
using UnityEngine;

public class DiggerPartController : MonoBehaviour
{
    public FlatHexPoint point;
    
}
