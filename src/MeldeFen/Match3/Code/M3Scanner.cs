namespace MeldeFen.Match3.Code
{
    /// <summary>
    /// Finds the swaps that line up a match.
    /// </summary>
    public class M3Scanner
    {
        private readonly M3Core _core;

        public M3Scanner(M3Core core)
        {
            _core = core;
        }
    }
}
