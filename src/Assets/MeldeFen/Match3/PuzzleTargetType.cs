/*
 * Kinds of level goal; M3Prefabs finds a goal's picture by a member's name, so renaming one
 * changes that lookup.
 */
namespace Assets.MeldeFen.Match3 {

	public enum PuzzleTargetType {
		CollectTokens,
		Points,
		Blackies,
		Honey,
		Treasures,
		Tiles,
		Carpet,
		Crates,
		BombsMatch4,
		BombsMatch5,
		BombsMatch6,
		BombsMatch7,
		Nuts,
		Coconuts,
		CountdownTokens,
		Cones,
		Eggs,
		Bugs,
		Beetles,
		Butterfly,
		MysterySacks,
		JamJar,
		IceCubes,
		DogBone
	}
}
