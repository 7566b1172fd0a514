using I2.Loc;

namespace Assets.Scripts
{
    public static class Constants
    {
        public static string GetPlatformDependentLocalization(string key)
        {
            return LocalizationManager.GetTranslation(key);
        }
    }
}
