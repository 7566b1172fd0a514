/*
 * Static object fields that are never assigned here; each is only read inside an expression lambda
 * passed to the title screen's binding calls to pick a view element.
 */
using System.Linq.Expressions;

namespace Assets.Scripts.View {
    public class TitleVM {
        public static object IsVisible;
        public static object Play;
        public static object M3Puzzle;
        public static object OpenSettings;
        public static object IsEnglish;
        public static object ProgressText;
        public static object PlayDigger;
        public static object M3Lives;
        public static object M3Progress;
        public static object PlayM3;
    }
}
