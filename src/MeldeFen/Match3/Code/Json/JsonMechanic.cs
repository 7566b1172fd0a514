using System.Collections.Generic;

namespace MeldeFen.Match3.Code.Json
{
    /// <summary>
    /// A level-wide mechanic of a puzzle file with its values, e.g. "Dirt": { "freq": 5 }.
    /// </summary>
    public class JsonMechanic
    {
        public Dictionary<string, int> Values = new Dictionary<string, int>();

        public virtual void OnRemove()
        {
        }
    }
}
