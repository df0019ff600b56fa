/*
 * Holds the report entries of a configuration section as ReportElement items, keyed by each
 * element's Key and readable by that key through the string indexer.
 */
using System.Configuration;

namespace TellaLin.UIDataModel.Reports
{
    public class ReportCollection : ConfigurationElementCollection 
    {
        protected override ConfigurationElement CreateNewElement() 
        {
            return new ReportElement();
        }

        protected override object GetElementKey(ConfigurationElement element) 
        {
            ReportElement reportElement = element as ReportElement;
            if(reportElement != null) 
                return reportElement.Key;
            // Any element that is not a ReportElement is rejected, so every key in the collection
            // comes from ReportElement.Key.
            throw new System.ArgumentException("Unexpected configuration element.", "element");
        }

        /// <summary>
        /// BaseGet returns null for an unknown key, so a missing report gives null rather than an
        /// exception.
        /// </summary>
        public new ReportElement this[string index]
        {
            get { return BaseGet(index) as ReportElement; }
        }
    }
}
