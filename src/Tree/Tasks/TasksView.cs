/*
 * Task list view reusing ItemsController unchanged for TaskView items.
 */
using Items.Common;
using Tree.Code.Tasks;

namespace Tree.Tasks
{
    public class TasksView : ItemsController<TaskView>
    {
    }
}
