/*
 * Describes one report entry read from configuration: its display name, unique key, report type,
 * file and optional comma-separated roles, plus a separate flag. Each value is stored in the base
 * element's property bag under its attribute name.
 */
using System;
using System.Configuration;

namespace TellaLin.UIDataModel.Reports
{
    public class ReportElement : ConfigurationElement 
    {
        [ConfigurationPropertyAttribute("name", DefaultValue = "", 
            IsRequired = true, IsKey = false)]
        public string Name 
        {
            get { return (string)base["name"]; }
            set { base["name"] = value;} 
        }

        /// <summary>
        /// The only key attribute; ReportCollection indexes entries by this value.
        /// </summary>
        [ConfigurationPropertyAttribute("key", DefaultValue = "", 
            IsRequired = true, IsKey = true)]
        public string Key 
        {
            get { return (string)base["key"]; }
            set { base["key"] = value;} 
        }

        /// <summary>
        /// Stored as a ReportType; the string default is converted to that enum by the
        /// configuration system.
        /// </summary>
        [ConfigurationPropertyAttribute("type", DefaultValue = "UserBased", 
            IsRequired = true, IsKey = false)]
        public ReportType Type
        {
            get { return (ReportType)base["type"]; }
            set { base["type"] = value;} 
        }

        [ConfigurationPropertyAttribute("file", DefaultValue = "", 
            IsRequired = true, IsKey = false)]
        public string File 
        {
            get { return (string)base["file"]; }
            set { base["file"] = value;} 
        }

        [ConfigurationPropertyAttribute("roles", DefaultValue = "", 
            IsRequired = false, IsKey = false)]
        public string Roles 
        {
            get { return (string)base["roles"]; }
            set { base["roles"] = value;} 
        }

        [ConfigurationPropertyAttribute("separate", DefaultValue = false, 
            IsRequired = false, IsKey = false)]
        public bool Separate 
        {
            get { return (bool)base["separate"]; }
            set { base["separate"] = value;} 
        }

        /// <summary>
        /// Splits Roles on commas and trims each part: "Admin, Manager" gives ["Admin", "Manager"].
        /// An empty Roles yields one empty string, not an empty array, and empty entries between
        /// commas are kept.
        /// </summary>
        public string[] RolesArray
        {
            get
            {
                string[] arr = Roles.Split(new char[] {','});
                string[] arrRet = new string[arr.Length];
                for (int i = 0; i < arr.Length; i++)
                {
                    arrRet[i] = arr[i].Trim();
                }
                return arrRet;
            }
        }
    }
}
