/*
 * Platform whose Init does nothing and whose shop refresh only enables the remove-ads note on the
 * shared ShopViewHandler instance.
 */
using MeldeFen.TK2DEasyBinding.MonoView;
using Assets.Scripts.View;

namespace Platform
{
	public class WinEditorPlatform : AbstractPlatform
	{
		
		public WinEditorPlatform ()
		{
		}

		public override void Init ()
		{

		}

        public override void UpdateShopView()
        {
            AbstractMonoView<ShopViewHandler>.Instance.EnableRemoveAdsNote();
        }
        
	}
}
