/*
 * Icons a notification can show, each numbered explicitly from 0 to 19, so the stored values stay
 * fixed if entries are added or reordered.
 */
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell = 0,
        Biohazard = 1,
        Clock = 2,
        Cloud = 3,
        Coin = 4,
        Crown = 5,
        Diamond = 6,
        Dollar = 7,
        Event = 8,
        Gear = 9,
        Heart = 10,
        Message = 11,
        Power = 12,
        Return = 13,
        Save = 14,
        Search = 15,
        Skull = 16,
        Star = 17,
        Sync = 18,
        Wrench = 19
    }
}
