/*
 * Tree node type with no members; all behaviour comes from AbstractTreeNode.
 */
namespace Tree.Nodes
{
    public class WineCellarGoodMechanicNode : AbstractTreeNode<WineCellarGoodMechanicNode>
    {

    }
}
