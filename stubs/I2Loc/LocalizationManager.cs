// Stand-in for the localization library's LocalizationManager (I2.Loc): written from the project's callers.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Looks terms up in per-language tables that start empty; the host or a test fills them with
    /// AddTranslation (they are data, so Engine.Reset keeps them and only sets the language back
    /// to English). A term missing from the current language's table translates to the term
    /// itself, because callers format and show the result directly.
    /// </summary>
    public static class LocalizationManager
    {
        private static readonly Dictionary<string, Dictionary<string, string>> Translations =
            new Dictionary<string, Dictionary<string, string>>();

        private static string currentLanguage = "English";

        static LocalizationManager()
        {
            Engine.Resetting += () => currentLanguage = "English";
        }

        public static string CurrentLanguage
        {
            get { return currentLanguage; }
            set { currentLanguage = value; }
        }

        /// <summary>
        /// English, then each language that has a table, in the order they were added.
        /// </summary>
        public static List<string> GetAllLanguages()
        {
            var languages = new List<string> {"English"};
            foreach (var language in Translations.Keys)
            {
                if (!languages.Contains(language))
                {
                    languages.Add(language);
                }
            }

            return languages;
        }

        public static string GetTranslation(string term)
        {
            if (term == null)
            {
                return null;
            }

            Dictionary<string, string> table;
            string translation;
            if (Translations.TryGetValue(currentLanguage, out table) && table.TryGetValue(term, out translation))
            {
                return translation;
            }

            return term;
        }

        public static void AddTranslation(string language, string term, string translation)
        {
            Dictionary<string, string> table;
            if (!Translations.TryGetValue(language, out table))
            {
                table = new Dictionary<string, string>();
                Translations.Add(language, table);
            }

            table[term] = translation;
        }

        public static void ClearTranslations()
        {
            Translations.Clear();
        }
    }
}
