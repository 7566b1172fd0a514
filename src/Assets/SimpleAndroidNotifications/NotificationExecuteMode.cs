namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Members have no explicit values, so they are 0, 1 and 2 in declaration order; reordering
    /// them changes the numbers passed around.
    /// </summary>
    public enum NotificationExecuteMode
    {
        /// <summary>
        /// If SDK version is higher then Android.os.Build.VERSION_CODES.Kitkat, then 
        /// Android.App.AlarmManagerTypes.Rtc should be used instead of Android.App.AlarmManagerTypes.RtcWakeup
        /// to avoid deprecation warnings. These flags have the same effect.
        /// </summary>
        Inexact,
        /// <summary>
        /// This alarm does not wake device up and therefore is not as precise as RtcWakeup but is more battery efficient:
        /// http://stackoverflow.com/a/20299096/5452781
        /// </summary>
        Exact,
        /// <summary>
        /// The same as described here: https://developer.android.com/training/scheduling/alarms.html#type
        /// </summary>
        ExactAndAllowWhileIdle
    }
}
