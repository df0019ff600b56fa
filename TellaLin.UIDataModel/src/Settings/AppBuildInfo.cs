namespace TellaLin.UIDataModel.Settings
{

    /// <summary>
    /// The program build info.
    /// </summary>
    public enum AppBuildInfo
    {
        /// <summary>
        /// Debug Build
        /// </summary>
        DebugBuild,

        /// <summary>
        /// Nightly Build
        /// </summary>
        NightlyBuild,

        /// <summary>
        /// Beta Build
        /// </summary>
        BetaBuild,

        /// <summary>
        /// Release Build
        /// </summary>
        ReleaseBuild,

        /// <summary>
        /// The release build, as ApplicationHelper names it.
        /// </summary>
        Entire = ReleaseBuild
    }
}
