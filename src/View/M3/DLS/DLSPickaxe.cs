/*
 * Grants one pickaxe, saves, then refreshes the board's pickaxe counter so the new total shows at
 * once.
 */
using Assets.Scripts.View;
using MeldeFen.TK2DEasyBinding.MonoView;
using State;

namespace View.M3.DLS {
    public class DLSPickaxe : DLSProduct {

        public override void Aquire() {
            StateHolder.Instance.Save.pickaxes++;
            StateHolder.Instance.SaveGame();
            M3BoardViewHandler.Instance.UpdatePickaxeCount();
        }
    }
}
