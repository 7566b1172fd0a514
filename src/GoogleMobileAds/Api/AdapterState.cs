namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Status of Mediation Adapters.
    /// </summary>
    public enum AdapterState
    {
        /// <summary>
        /// NotReady is the zero value, so a default AdapterState reads as not ready.
        /// </summary>
        NotReady,
        Ready,
    }
}
