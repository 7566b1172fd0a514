/*
 * Static binding keys for the out-of-lives view's visibility, click and back actions.
 */
namespace View.M3
{
    public class M3OutOfLivesView
    {
        public static object IsVisible;
        public static object Click;
        public static object Back;
    }
}
