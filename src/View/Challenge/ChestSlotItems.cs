/*
 * Item list controller for chest slot items, adding nothing of its own.
 */
using Items.Common;

namespace View.Challenge
{
	public class ChestSlotItems : ItemsController<ChestSlotItem>
	{
	}
}
