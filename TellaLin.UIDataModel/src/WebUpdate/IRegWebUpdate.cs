using System;

namespace TellaLin.UIDataModel.WebUpdate
{
    /// <summary>
    /// Defines a Webupdate settings object
    /// </summary>
    public interface IRegWebUpdate
    {
        /// <summary>
        /// Gets or sets whether the web update check is active or not
        /// </summary>
        bool IsWebUpdateCheckActive { get; set; }

        /// <summary>
        /// Gets or sets the day of last web update check
        /// </summary>
        DateTime LastWebUpdateCheck { get; set; }

        /// <summary>
        /// Gets or sets which kind of releases will be checked... Stable Release or Beta-Release
        /// </summary>
        WebUpdateCheckEnum WebUpdateCheckEnum { get; set; }

        /// <summary>
        /// Gets or sets the time span in days, which is used to decide, if the next update check is necesssary
        /// </summary>
        int TimeSpanInDaysBetweenCheck { get; set; }

        /// <summary>
        /// Gets or sets whether an internet proxy should be used by the web update
        /// </summary>
        bool UseProxySettings { get; set; }

        /// <summary>
        /// Gets or sets the name of the proxy host
        /// </summary>
        string ProxyHost { get; set; }

        /// <summary>
        /// Gets or sets the proxy port
        /// </summary>
        int ProxyPort { get; set; }

        /// <summary>
        /// Gets or sets the domain used for authentication to the proxy
        /// </summary>
        string Domain { get; set; }

        /// <summary>
        /// Gets or sets the user used for authentication to the proxy
        /// </summary>
        string User { get; set; }

        /// <summary>
        /// Gets or sets the password used for authentication to the proxy
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Gets a value indicating whether an update-check is required or not
        /// </summary>
        bool NeedToCheckForUpdates { get; }
    }
}
