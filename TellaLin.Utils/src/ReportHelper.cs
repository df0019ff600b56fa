using System;
using System.Reflection;
using System.Resources;

namespace TellaLin.Utils
{
    public class ReportHelper
    {
        /// <summary>
        /// Converts a color to its hex encoded html notation.
        /// </summary>
        /// <param name="color">The color as int32 value.</param>
        /// <returns>The color as hex encoded string, or its known color name if it has one.</returns>
        public static string ToKnownColor(int color)
        {
            string argbValue = System.Drawing.Color.FromArgb(color).Name;
            return "#" + (argbValue.Length == 8 ? argbValue.Substring(2) : argbValue);
        }

        public static string GetAssemblyVersion()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(ReportHelper));
            return assembly.GetName().Version.ToString();
        }
    }
}
