/*
 * Declares empty classes that get all their behaviour from generic bases. Six quest nodes use
 * AbstractQuestMechanicNode. Eighteen room nodes, a Bad and a Good class for each of nine rooms,
 * use AbstractTreeNode. Each class passes itself as its own type argument.
 */
using Tree.Nodes.Quests;

namespace Tree.Nodes.Quests
{
	/// <summary>
	/// Because the class names itself as T, Instance returns this exact type. On a fresh load it
	/// reads a Resources asset named BlackiesCultureQuestMechanicNode, so renaming a class also
	/// changes the asset it needs.
	/// </summary>
	public class BlackiesCultureQuestMechanicNode : AbstractQuestMechanicNode<BlackiesCultureQuestMechanicNode>
    {

    }

    public class ForestDayQuestMechanicNode : AbstractQuestMechanicNode<ForestDayQuestMechanicNode>
    {

    }

    public class SunSymbolQuestMechanicNode : AbstractQuestMechanicNode<SunSymbolQuestMechanicNode>
    {

    }

    public class VerminsQuestMechanicNode : AbstractQuestMechanicNode<VerminsQuestMechanicNode>
    {

    }

    public class WarmReminderQuestMechanicNode : AbstractQuestMechanicNode<WarmReminderQuestMechanicNode>
    {

    }

    public class WinterQuestMechanicNode : AbstractQuestMechanicNode<WinterQuestMechanicNode>
    {

    }
}

namespace Tree.Nodes
{
    /// <summary>
    /// The room classes pass themselves to AbstractTreeNode the same way. Each room has one Bad and
    /// one Good class.
    /// </summary>
    public class AttickBadMechanicNode : AbstractTreeNode<AttickBadMechanicNode>
    {

    }

    public class AttickGoodMechanicNode : AbstractTreeNode<AttickGoodMechanicNode>
    {

    }

    public class BasementBadMechanicNode : AbstractTreeNode<BasementBadMechanicNode>
    {

    }

    public class BasementGoodMechanicNode : AbstractTreeNode<BasementGoodMechanicNode>
    {

    }

    public class BedroomBadMechanicNode : AbstractTreeNode<BedroomBadMechanicNode>
    {

    }

    public class BedroomGoodMechanicNode : AbstractTreeNode<BedroomGoodMechanicNode>
    {

    }

    public class BoilerRoomBadMechanicNode : AbstractTreeNode<BoilerRoomBadMechanicNode>
    {

    }

    public class BoilerRoomGoodMechanicNode : AbstractTreeNode<BoilerRoomGoodMechanicNode>
    {

    }

    public class EntranceBadMechanicNode : AbstractTreeNode<EntranceBadMechanicNode>
    {

    }

    public class EntranceGoodMechanicNode : AbstractTreeNode<EntranceGoodMechanicNode>
    {

    }

    public class GreenhouseBadMechanicNode : AbstractTreeNode<GreenhouseBadMechanicNode>
    {

    }

    public class GreenhouseGoodMechanicNode : AbstractTreeNode<GreenhouseGoodMechanicNode>
    {

    }

    public class GuestRoomBadMechanicNode : AbstractTreeNode<GuestRoomBadMechanicNode>
    {

    }

    public class GuestRoomGoodMechanicNode : AbstractTreeNode<GuestRoomGoodMechanicNode>
    {

    }

    public class GymBadMechanicNode : AbstractTreeNode<GymBadMechanicNode>
    {

    }

    public class GymGoodMechanicNode : AbstractTreeNode<GymGoodMechanicNode>
    {

    }

    public class KitchenBadMechanicNode : AbstractTreeNode<KitchenBadMechanicNode>
    {

    }

    /// <summary>
    /// Kitchen is the ninth and last room pair in the list.
    /// </summary>
    public class KitchenGoodMechanicNode : AbstractTreeNode<KitchenGoodMechanicNode>
    {

    }
}
