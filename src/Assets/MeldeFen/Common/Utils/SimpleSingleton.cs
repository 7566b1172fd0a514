namespace Assets.MeldeFen.Common.Utils
{
    /// <summary>
    /// A plain class with one instance, made on first use.
    /// </summary>
    public class SimpleSingleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get { return _instance ?? (_instance = new T()); }
        }
    }
}
