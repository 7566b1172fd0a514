/*
 * Item list controller specialised to ProjectItem entries, adding no members of its own.
 */
using Items.Common;

namespace Tree.Projects
{
    public class ProjectItems : ItemsController<ProjectItem>
    {

    }
}
