// ReSharper disable CheckNamespace

using Items.Common;

namespace View.M3.Items
{
    /// <summary>
    /// Adds no members and only binds ItemsController's item type to TargetItemController.
    /// </summary>
    public class TargetItemsController : ItemsController<TargetItemController>
    {}
}
