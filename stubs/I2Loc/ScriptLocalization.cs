// Stand-in for the localization library's ScriptLocalization (I2.Loc): written from the project's callers.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>
        /// The translation of the term in the current language, or the term itself.
        /// </summary>
        public static string Get(string term)
        {
            return LocalizationManager.GetTranslation(term);
        }
    }
}
