namespace TellaLin.UIDataModel.WebUpdate
{
    /// <summary>
    /// Which checkmode is used?
    /// </summary>
    public enum WebUpdateCheckEnum
    {
        /// <summary>
        /// No automatic check is used
        /// </summary>
        None = 0,
        /// <summary>
        /// Check only stable releases
        /// </summary>
        Release = 1,
        /// <summary>
        /// Check also beta releases
        /// </summary>
        Beta = 2,
        /// <summary>
        /// Check also nightly builds
        /// </summary>
        NightlyBuild = 3
    }
}
