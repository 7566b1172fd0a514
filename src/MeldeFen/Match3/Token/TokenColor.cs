/*
 * Token colors, with All first so that it is the default value, plus None and Plain.
 */
namespace MeldeFen.Match3.Token {
    public enum TokenColor {
        All,
        Red,
        Green,
        Blue,
        Purple,
        Yellow,
        Orange,
        None,
        Plain
    }
}
