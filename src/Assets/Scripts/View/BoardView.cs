/*
 * Static object fields name the board view's bindings for visibility, hints, pause, level name,
 * restart highlight and undo state; nothing here assigns them.
 */
namespace Assets.Scripts.View {
    public class BoardView {
        public static object IsVisible;
        public static object Hint;
        public static object Pause;
        public static object HintsText;
        public static object LevelNameText;
        public static object HintsStatusText;
        public static object IsHintsUsed;
        public static object IsRestartHighlighted;
        public static object Undo;
        public static object IsUndoVisible;
        public static object UndoRelease;
    }
}
