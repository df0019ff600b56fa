using System.Configuration;

namespace TellaLin.UIDataModel.Settings
{

    /// <summary>
    /// Config section uipAppSettings UiProject
    /// </summary>
    public class AppSettings : ConfigurationSection
    {
        /// <summary>
        /// Section name.
        /// </summary>
        public const string Section = "uipAppSettings";


        # region Properties

        /// <summary>
        /// Build info of the application.
        /// </summary>
        [ConfigurationProperty("buildInfo", DefaultValue = "NightlyBuild", IsKey = false, IsRequired = true)]
        public AppBuildInfo BuildInfo
        {
            // The value comes back as AppBuildInfo through a cast, and the string default
            // "NightlyBuild" is converted to the enum by the configuration system.
            get { return (AppBuildInfo)this["buildInfo"]; }
            set { this["buildInfo"] = value; }
        }

        #endregion

    }
}
