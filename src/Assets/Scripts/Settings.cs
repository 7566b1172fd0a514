using MeldeFen.TK2DEasyBinding.MonoView;

namespace Assets.Scripts
{
    /// <summary>
    /// The hop-over level to play, kept across scene loads.
    /// </summary>
    public class Settings : AbstractLazySingleton<Settings>
    {
        public int levelNumber;

        protected override void Setup()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
