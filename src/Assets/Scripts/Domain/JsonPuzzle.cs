using System.Collections.Generic;

namespace Assets.Scripts.Domain
{
    /// <summary>
    /// A hop-over board: its size, its pieces and the solutions; the loader sets solution to the
    /// moves of the variant played, each {x1, y1, x2, y2}.
    /// </summary>
    public class JsonPuzzle
    {
        public int width;
        public int height;
        public List<JsonMapEntity> mapEntities = new List<JsonMapEntity>();
        public List<JsonSolution> solutions = new List<JsonSolution>();
        public List<int[]> solution = new List<int[]>();
    }
}
