/*
 * Single-method contract for updating resources when the shop view closes.
 */
namespace Assets.Scripts.View {
    public interface IShopViewBehaviour {
        void UpdateResourcesOnClose();
    }
}
