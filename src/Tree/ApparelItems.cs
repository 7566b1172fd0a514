/*
 * Typed tile container that ApparelsView.UpdatePage clears and refills for each page.
 */
using Items.Common;

namespace Tree
{
    public class ApparelItems : ItemsController<ApparelItem>
    {
    }
}
