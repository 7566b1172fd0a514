/*
 * Enumerates sound kinds; members take sequential integer values from zero in declaration order.
 */
namespace MeldeFen.Match3.Code
{
	public enum Sound
	{
		Explosion1,
		Explosion2,
		Explosion3,
		Explosion4,
		TokenPop,
		Wood,
		Glass,
		Chain,
		TokenFall,
		RainbowFx,
		SavedBlackie,
		StoneCrack,
		CreateBonus,
		OnWin,
		AddRainbowBonus,
		NutCrack,
		NutCrackFull,
		GotNut,
		ConeCrack,
		ArrowMove,
		Duplicator
	}
}
