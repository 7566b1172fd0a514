/*
 * Items controller for MechanicTool buttons, adding no members of its own.
 */
using Items.Common;

namespace MeldeFen.Match3.Code.Mock._2018
{
	public class MechanicTools : ItemsController<MechanicTool>
	{
	}
}
