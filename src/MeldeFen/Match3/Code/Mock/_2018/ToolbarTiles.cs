/*
 * An items controller for ToolbarTile entries that adds nothing, so all of its behaviour comes
 * from Items.Common.ItemsController.
 */
using MeldeFen.Match3.Code.Mock;
using MeldeFen.Match3.Code.RandomMap.Controller.RandomMap.Controller.RandomMap.Model;
using MeldeFen.Match3.Code.RandomMap.Model;
using Code.RandomMap.Model;
using MeldeFen.TK2DEasyBinding.MonoView;
using Assets.TK2DEasyBinding.Bindings;
using Code.GameEvents;
using Assets.MeldeFen.Match3;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeFen.Match3.Code.Mock._2018
{
    public class ToolbarTiles : Items.Common.ItemsController<ToolbarTile>
    {

    }
}
