/*
 * Keeps a core reference and a static KilledHoney flag, shared by all instances, that Clear
 * resets.
 */
using MeldeFen.Match3.Code.Token;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Core
{
  public class HoneyController
  {
    private readonly M3Core _m3Core;
    public static bool KilledHoney = false;

    public HoneyController(M3Core m3Core)
    {
      _m3Core = m3Core;
    }

    public void Clear()
    {
      KilledHoney = false;
    }
  }
}
