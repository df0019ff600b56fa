using System;
using System.Configuration;
using System.Net;
using System.Xml;
using Microsoft.Win32;
using TellaLin.ClientInterfaces.WebUpdateService;
using TellaLin.UIDataModel.WebUpdate;

namespace TellaLin.ClientFacade
{
	/// <summary>
	/// The user's web update settings, kept in the registry
	/// (HKEY_CURRENT_USER\Software\TellaLin\WebUpdate). A check is due when it is active, a
	/// kind of release is chosen and the days between checks have passed since the last one.
	/// </summary>
	public class RegWebUpdate : IRegWebUpdate
	{
		/// <summary>The registry key of the settings.</summary>
		public const string RegistryKey = @"Software\TellaLin\WebUpdate";

		public bool IsWebUpdateCheckActive { get; set; }
		public DateTime LastWebUpdateCheck { get; set; }
		public WebUpdateCheckEnum WebUpdateCheckEnum { get; set; }
		public int TimeSpanInDaysBetweenCheck { get; set; }
		public bool UseProxySettings { get; set; }
		public string ProxyHost { get; set; }
		public int ProxyPort { get; set; }
		public string Domain { get; set; }
		public string User { get; set; }
		public string Password { get; set; }

		/// <summary>True when a check is due.</summary>
		public bool NeedToCheckForUpdates
		{
			get
			{
				return this.IsWebUpdateCheckActive && this.WebUpdateCheckEnum != WebUpdateCheckEnum.None
					&& DateTime.Now >= this.LastWebUpdateCheck.AddDays(this.TimeSpanInDaysBetweenCheck);
			}
		}

		/// <summary>The stored settings; a weekly check of the releases while none are stored.</summary>
		public static RegWebUpdate Load()
		{
			RegWebUpdate settings = new RegWebUpdate();
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
			{
				settings.IsWebUpdateCheckActive = (string)key.GetValue("Active", "True") == "True";
				settings.LastWebUpdateCheck = new DateTime(long.Parse((string)key.GetValue("LastCheck", "0")));
				settings.WebUpdateCheckEnum = (WebUpdateCheckEnum)Enum.Parse(typeof(WebUpdateCheckEnum), (string)key.GetValue("Check", "Release"));
				settings.TimeSpanInDaysBetweenCheck = int.Parse((string)key.GetValue("Days", "7"));
				settings.UseProxySettings = (string)key.GetValue("UseProxy", "False") == "True";
				settings.ProxyHost = (string)key.GetValue("ProxyHost", string.Empty);
				settings.ProxyPort = int.Parse((string)key.GetValue("ProxyPort", "0"));
				settings.Domain = (string)key.GetValue("Domain", string.Empty);
				settings.User = (string)key.GetValue("User", string.Empty);
				settings.Password = (string)key.GetValue("Password", string.Empty);
			}
			return settings;
		}

		/// <summary>Stores the settings.</summary>
		public void Save()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
			{
				key.SetValue("Active", this.IsWebUpdateCheckActive.ToString());
				key.SetValue("LastCheck", this.LastWebUpdateCheck.Ticks.ToString());
				key.SetValue("Check", this.WebUpdateCheckEnum.ToString());
				key.SetValue("Days", this.TimeSpanInDaysBetweenCheck.ToString());
				key.SetValue("UseProxy", this.UseProxySettings.ToString());
				key.SetValue("ProxyHost", this.ProxyHost ?? string.Empty);
				key.SetValue("ProxyPort", this.ProxyPort.ToString());
				key.SetValue("Domain", this.Domain ?? string.Empty);
				key.SetValue("User", this.User ?? string.Empty);
				key.SetValue("Password", this.Password ?? string.Empty);
				key.Flush();
			}
		}
	}

	/// <summary>
	/// Reads the update information of the chosen kind of release from the address the
	/// uipWebUpdate section gives for it: &lt;update application="..." version="1.2.3.4"
	/// download="..." info="..."/&gt;.
	/// </summary>
	public class WebUpdateService : IWebUpdateService
	{
		/// <summary>The user's web update settings.</summary>
		public IRegWebUpdate LoadWebUpdateSettings()
		{
			return RegWebUpdate.Load();
		}

		/// <summary>
		/// Records the check, reads the update information (through the proxy where set) and
		/// tells whether its version is newer than the running client's (this library's, which
		/// ships with every program of the client). An unreachable address throws.
		/// </summary>
		public bool IsUpdateAvailable(out WebUpdateInfo info, out WebUpdateCheckEnum result)
		{
			RegWebUpdate settings = RegWebUpdate.Load();
			result = settings.WebUpdateCheckEnum;
			info = null;
			settings.LastWebUpdateCheck = DateTime.Now;
			settings.Save();

			WebUpdateSection section = (WebUpdateSection)ConfigurationManager.GetSection(WebUpdateSection.Section);
			string url = section == null ? null
				: result == WebUpdateCheckEnum.Release ? section.Release
				: result == WebUpdateCheckEnum.Beta ? section.Beta
				: result == WebUpdateCheckEnum.NightlyBuild ? section.Nightly : null;
			if (string.IsNullOrEmpty(url))
				return false;

			using (WebClient client = new WebClient())
			{
				if (settings.UseProxySettings)
				{
					WebProxy proxy = new WebProxy(settings.ProxyHost, settings.ProxyPort);
					if (!string.IsNullOrEmpty(settings.User))
						proxy.Credentials = new NetworkCredential(settings.User, settings.Password, settings.Domain);
					client.Proxy = proxy;
				}
				XmlDocument document = new XmlDocument();
				document.LoadXml(client.DownloadString(url));
				XmlElement update = document.DocumentElement;
				info = new WebUpdateInfo(update.GetAttribute("application"), update.GetAttribute("version"), update.GetAttribute("download"), update.GetAttribute("info"));
			}
			return info.CompareTo(typeof(WebUpdateService).Assembly.GetName().Version) > 0;
		}
	}
}
