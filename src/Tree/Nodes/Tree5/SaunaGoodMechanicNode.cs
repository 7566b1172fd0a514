/*
 * Tree node type with no members; all behaviour comes from AbstractTreeNode.
 */
namespace Tree.Nodes.Tree5
{
    public class SaunaGoodMechanicNode : AbstractTreeNode<SaunaGoodMechanicNode>
    {

    }
}
