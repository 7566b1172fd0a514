using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Domain
{
    /// <summary>
    /// What the bundled game holds: the hop-over packs, the match-3 puzzles and the tree's floors.
    /// </summary>
    public class JsonIndex
    {
        public List<JsonPackPartInfo> packs = new List<JsonPackPartInfo>();
        public Dictionary<int, int[]> rewardsByPack = new Dictionary<int, int[]>();
        public int totalM3Puzzles;
        public Dictionary<string, int> floorSizes = new Dictionary<string, int>();

        public int GetStarsNumber()
        {
            return packs.Sum(pack => pack.GetStarsNumber());
        }
    }
}
