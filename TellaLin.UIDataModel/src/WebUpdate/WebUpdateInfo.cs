using System;

namespace TellaLin.UIDataModel.WebUpdate
{
    /// <summary>
    /// Defines a Webupdate info object
    /// </summary>
    [Serializable]
    public class WebUpdateInfo
    {
        private readonly string application;
        private readonly string version;
        private readonly string downloadUrl;
        private readonly string infoUrl;

        private readonly int build;
        private readonly int major;
        private readonly int minor;
        private readonly int revision;

        /// <summary>
        /// Creates a new web update info object
        /// </summary>
        /// <param name="applicationParam"></param>
        /// <param name="versionParam"></param>
        /// <param name="downloadUrlParam"></param>
        /// <param name="infoUrlParam"></param>
        public WebUpdateInfo(string applicationParam , string versionParam , string downloadUrlParam , string infoUrlParam)
        {
            application = applicationParam;
            version = versionParam;
            downloadUrl = downloadUrlParam;
            infoUrl = infoUrlParam;

            string[] versionSplit = version.Split('.');
            // Split always returns at least one element, so this check always passes; an empty or
            // non-numeric part makes int.Parse throw, and a null version throws at Split.
            if (versionSplit.Length >= 1)
                major = int.Parse(versionSplit[0]);
            if (versionSplit.Length >= 2)
                minor = int.Parse(versionSplit[1]);
            if (versionSplit.Length >= 3)
                build = int.Parse(versionSplit[2]);
            if (versionSplit.Length >= 4)
                revision = int.Parse(versionSplit[3]);
        }

        /// <summary>
        /// Gets the name of the application
        /// </summary>
        public string Application
        {
            get { return application; }
        }

        /// <summary>
        /// Gets the version of this update in a string format as 1.0.0.6
        /// </summary>
        public string Version
        {
            get { return version; }
        }

        /// <summary>
        /// Gets the download url for this update
        /// </summary>
        public string DownloadUrl
        {
            get { return downloadUrl; }
        }

        /// <summary>
        /// Get the url where you can see some remarks about this version
        /// </summary>
        public string InfoUrl
        {
            get { return infoUrl; }
        }

        /// <summary>
        /// Gets the build number of this update
        /// </summary>
        public int Build
        {
            get { return build; }
        }

        /// <summary>
        /// Gets the major build number of this update
        /// </summary>
        public int Major
        {
            get { return major; }
        }

        /// <summary>
        /// Gets the minor build number of this update
        /// </summary>
        public int Minor
        {
            get { return minor; }
        }

        /// <summary>
        /// Gets the revision number of this update
        /// </summary>
        public int Revision
        {
            get { return revision; }
        }

        /// <summary>
        /// return +1 if this webUpdate Version is bigger than the Version in the Version Object
        /// return 0 if this webUpdate Version is equal to the Version in the Version Object
        /// return -1 if this webUpdate Version is less than the Version in the Version Object
        /// </summary>
        /// <param name="versionToCompare"></param>
        /// <returns>-1, 0 or +1</returns>
        public int CompareTo(Version versionToCompare)
        {
            // Compares from the most significant part down and returns at the first difference, so
            // 2.0 is greater than 1.9.9.9.
            int result = this.major.CompareTo(versionToCompare.Major);
            if (result != 0)
                return result;

            result = this.minor.CompareTo(versionToCompare.Minor);
            if (result != 0)
                return result;

            result = this.build.CompareTo(versionToCompare.Build);
            if (result != 0)
                return result;

            // System.Version reports -1 for an unset build or revision, so a parsed 0 compares
            // greater than such a part.
            result = this.revision.CompareTo(versionToCompare.Revision);

            return result;
        }
    }
}
