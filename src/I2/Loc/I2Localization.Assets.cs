/*
 * Defines small enums shared by the localization code: translation origin flags, spreadsheet
 * update modes, language data flags and plural categories.
 */
namespace I2.Loc
{
    using UnityEngine;

	public enum TranslationFlag : byte
	{
		Normal = 1,
		AutoTranslated = 2,
	}

	public enum eSpreadsheetUpdateMode
	{
		None		= 0,
		Replace		= 1,
		Merge		= 2,
		AddNewTerms = 3
	};

    /// <summary>
    /// Values are distinct powers of two, so they can be combined as bit flags.
    /// </summary>
    public enum eLanguageDataFlags : int
    {
        DISABLED	= 1,
        KEEP_LOADED	= 2,
        NOT_LOADED	= 4,
    }

    public enum ePluralType
    {
        Zero,
        One,
        Two,
        Few,
        Many,
        Plural

        // For Full list of plural types for each language see:
        // http://www.unicode.org/cldr/charts/31/supplemental/language_plural_rules.html
    }
}
