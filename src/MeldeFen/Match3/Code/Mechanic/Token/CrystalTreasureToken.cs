/*
 * Barrel-style treasure that differs from AbstractBarrelToken only by the key "crystal".
 */
namespace MeldeFen.Match3.Code.Mechanic.Token {
  public class CrystalTreasureToken : AbstractBarrelToken {
    public override string Key {
      get { return "crystal"; }
    }
  }
}
