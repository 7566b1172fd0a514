using MeldeFen.Match3.Token;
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

        /// <summary>
        /// The first part of the line tokens' sprite names for a colour, such as "Red" in
        /// "Red_Horizontal".
        /// </summary>
        public string GetSpriteNameByColor(TokenColor color)
        {
            return color.ToString();
        }
    }
}
