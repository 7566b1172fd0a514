namespace MeldeFen.Match3.Code
{
    /// <summary>
    /// Lets tokens fall into emptied cells and brings new ones in from the top.
    /// </summary>
    public class M3Gravity
    {
        private readonly M3Core _core;

        public M3Gravity(M3Core core)
        {
            _core = core;
        }
    }
}
