using System.Configuration;

namespace TellaLin.UIDataModel.WebUpdate
{
    /// <summary>
    /// Section in Config-File for WebUpdateSection
    /// </summary>
    public class WebUpdateSection : ConfigurationSection
    {
        /// <summary>
        /// Section name.
        /// </summary>
        public const string Section = "uipWebUpdate";


        # region Properties
        /// <summary>
        /// Gets or sets Release Webupdate-Url
        /// </summary>
        [ConfigurationProperty("Release")]
        public string Release
        {
            // These attributes have no default, so a missing attribute reads as null or empty,
            // depending on the configuration system.
            get { return (string) this["Release"]; }
            set { this["Release"] = value; }
        }

        /// <summary>
        /// Gets or sets Beta Webupdate-Url
        /// </summary>
        [ConfigurationProperty("Beta")]
        public string Beta
        {
            // Another URL taken from configuration, with the same missing-attribute behaviour as
            // Release.
            get { return (string)this["Beta"]; }
            set { this["Beta"] = value; }
        }

        /// <summary>
        /// Gets or sets Nightly Webupdate-Url
        /// </summary>
        [ConfigurationProperty("Nightly")]
        public string Nightly
        {
            // Another URL taken from configuration, with the same missing-attribute behaviour as
            // Release.
            get { return (string)this["Nightly"]; }
            set { this["Nightly"] = value; }
        }

        #endregion

    }
}
