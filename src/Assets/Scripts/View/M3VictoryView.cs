namespace Assets.Scripts.View
{
    /// <summary>
    /// Binding keys for the victory screen.
    /// </summary>
    public class M3VictoryView
    {
        public static object IsVisible;
        public static object Next;
    }
}
