/*
 * Returns a localized string for a key through a single Get call.
 */
namespace MeldeFen.Match3.Code.Localization
{
    public interface ILocalizationProvider
    {
        string Get(string key);
    }
}
