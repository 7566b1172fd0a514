/*
 * Holds a hero's card level; bonus level rises by one every four card levels.
 */
namespace MeldeFen.M3Line.Code
{
    public class HeroData
    {
        public int cardLevel;

        public int GetBonusLevel()
        {
            return 1 + cardLevel/4;
        }
    }
}
