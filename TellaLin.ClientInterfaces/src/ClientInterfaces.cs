using System.Globalization;
using TellaLin.Dao;
using TellaLin.UIDataModel.WebUpdate;

namespace TellaLin.ClientInterfaces.ConfigurationProvider
{
	/// <summary>
	/// The client's own settings.
	/// </summary>
	public interface ITpClientGuiProvider
	{
		/// <summary>The connection the program opens at start; an empty one when none is set.</summary>
		ITellaLinConnection GetDefaultConnection();
	}
}

namespace TellaLin.ClientInterfaces.ExportService
{
	/// <summary>Exports time entries.</summary>
	public interface ITimeEntryExportService
	{
	}

	/// <summary>Exports users.</summary>
	public interface IUserExportService
	{
	}
}

namespace TellaLin.ClientInterfaces.HolidayService
{
	/// <summary>The client's holiday service.</summary>
	public interface IClientHolidayService
	{
	}
}

namespace TellaLin.ClientInterfaces.LocalizationProvider
{
	/// <summary>
	/// The culture the user chose for the program's texts.
	/// </summary>
	public interface ILocalizationProvider
	{
		/// <summary>The chosen culture; null until one is chosen.</summary>
		CultureInfo CurrentCultureInfo { get; set; }
	}
}

namespace TellaLin.ClientInterfaces.ReportService
{
	/// <summary>Prints reports.</summary>
	public interface IReportService
	{
	}
}

namespace TellaLin.ClientInterfaces.WebUpdateService
{
	/// <summary>
	/// Looks for newer versions of the program on the web update server.
	/// </summary>
	public interface IWebUpdateService
	{
		/// <summary>The user's web update settings.</summary>
		IRegWebUpdate LoadWebUpdateSettings();
		/// <summary>True when the server offers a newer version than the running one; info describes it.</summary>
		bool IsUpdateAvailable(out WebUpdateInfo info, out WebUpdateCheckEnum result);
	}
}
