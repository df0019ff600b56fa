/*
 * Binds the uipReports configuration section: its default child collection holds the report
 * entries, and a required reportDefinition attribute is read as a string.
 */
using System.Configuration;

namespace TellaLin.UIDataModel.Reports
{
    public class ReportsSection : ConfigurationSection 
    {
        public const string Section = "uipReports";

        /// <summary>
        /// IsDefaultCollection lets report entries appear directly inside the section element,
        /// without a wrapping Reports element.
        /// </summary>
        [ConfigurationPropertyAttribute("Reports", IsDefaultCollection = true)]
        public ReportCollection Reports
        {
            get { return (ReportCollection)base["Reports"]; }
            set { base["Reports"] = value; }
        }

        [ConfigurationPropertyAttribute("reportDefinition",
            DefaultValue = "", IsRequired = true, IsKey = false)]
        public string ReportDefinition
        {
            get { return (string)base["reportDefinition"]; }
            set { base["reportDefinition"] = value; }
        }
    }
}
