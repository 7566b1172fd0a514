using System.Collections.Generic;

namespace Assets.Scripts.Domain
{
    public class JsonPuzzle
    {
        public List<int[]> solution = new List<int[]>();
    }
}
