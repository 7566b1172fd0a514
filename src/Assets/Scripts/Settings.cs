using MeldeFen.TK2DEasyBinding.MonoView;

namespace Assets.Scripts
{
    /// <summary>
    /// The hop-over level and solution variant to play, kept across scene loads.
    /// </summary>
    public class Settings : AbstractLazySingleton<Settings>
    {
        public int levelNumber;
        public int solutionVariant;

        /// <summary>
        /// The board: "level" and its number, the name of its file under Resources/Hopover.
        /// </summary>
        public string GetBaseLevelName()
        {
            return "level" + levelNumber;
        }

        /// <summary>
        /// The board with its solution variant, counted from 1: "level1_1".
        /// </summary>
        public string GetLevelName()
        {
            return GetBaseLevelName() + "_" + (solutionVariant + 1);
        }

        protected override void Setup()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
