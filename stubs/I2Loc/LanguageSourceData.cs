// Stand-in for the localization library's LanguageSourceData (I2.Loc): written from the project's callers.
namespace I2.Loc
{
    /// <summary>
    /// The data of a language source. The project only passes it around (ILanguageSource), so it
    /// holds nothing.
    /// </summary>
    public class LanguageSourceData
    {
    }
}
