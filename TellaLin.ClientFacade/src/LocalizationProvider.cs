using System.Globalization;
using Microsoft.Win32;
using TellaLin.ClientInterfaces.LocalizationProvider;

namespace TellaLin.ClientFacade
{
	/// <summary>
	/// Keeps the chosen culture in the registry (HKEY_CURRENT_USER\Software\TellaLin\Client).
	/// </summary>
	public class LocalizationProvider : ILocalizationProvider
	{
		/// <summary>The registry key of the client's settings.</summary>
		public const string RegistryKey = @"Software\TellaLin\Client";

		/// <summary>The chosen culture; null until one is chosen.</summary>
		public CultureInfo CurrentCultureInfo
		{
			get
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey))
				{
					string name = key != null ? key.GetValue("Culture") as string : null;
					return name != null ? new CultureInfo(name) : null;
				}
			}
			set
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
				{
					if (value == null)
						key.DeleteValue("Culture", false);
					else
						key.SetValue("Culture", value.Name);
					key.Flush();
				}
			}
		}
	}
}
