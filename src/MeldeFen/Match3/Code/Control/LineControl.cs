using Gamelogic.Extensions;

namespace MeldeFen.Match3.Code.Control
{
    /// <summary>
    /// The line mode's rules.
    /// </summary>
    public class LineControl : ClassicM3Control
    {
        private static LineControl _instance;

        public static LineControl Instance
        {
            get { return _instance ?? (_instance = new LineControl(Singleton<M3Core>.Instance)); }
        }

        private LineControl(M3Core core) : base(core)
        {
        }
    }
}
