using TellaLin.Business;
using TellaLin.Interfaces;
using TellaLin.Interfaces.ConfigurationProvider;
using TellaLin.Interfaces.Core;
using TellaLin.Interfaces.DatabaseProvider;
using TellaLin.Interfaces.LicensingService;
using TellaLin.Interfaces.ProjectService;
using TellaLin.Interfaces.SummaryService;
using TellaLin.Interfaces.TimeEntrfyLoggingService;
using TellaLin.Interfaces.UserService;
using TellaLin.WebServicesClient;

namespace TellaLin.Facade
{
	/// <summary>
	/// Hands out the services: each is the Switch that routes its calls to the local service
	/// or, on a web connection, to the web server.
	/// </summary>
	public static class Factory
	{
		private static readonly ITechLogService techLogService = new TechLogService();
		private static readonly DatabaseProviderSwitch databaseProvider = new DatabaseProviderSwitch(new DatabaseProvider());
		private static readonly TpClientLicensingServiceSwitch licensingService = new TpClientLicensingServiceSwitch(new LicensingService());
		private static readonly ConfigurationProviderSwitch configurationProvider = new ConfigurationProviderSwitch(new ConfigurationProvider());
		private static readonly TimeEntryLoggingServiceSwitch timeEntryLoggingService = new TimeEntryLoggingServiceSwitch(new TimeEntryLoggingService());
		private static readonly ProjectServiceSwitch projectService = new ProjectServiceSwitch(new ProjectService());
		private static readonly UserServiceSwitch userService = new UserServiceSwitch(new UserService());
		private static readonly WorkModelServiceSwitch workModelService = new WorkModelServiceSwitch(new WorkModelService());
		private static readonly ISummaryServiceCache summaryServiceCache = new SummaryServiceCache();

		/// <summary>The technical log.</summary>
		public static ITechLogService TechLogService
		{
			get { return techLogService; }
		}

		public static IDatabaseProvider DatabaseProvider
		{
			get { return databaseProvider; }
		}

		public static ILicensingService TpClientLicensingService
		{
			get { return licensingService; }
		}

		public static IConfigurationProvider ConfigurationProvider
		{
			get { return configurationProvider; }
		}

		public static ITimeEntryLoggingService TimeEntryLoggingService
		{
			get { return timeEntryLoggingService; }
		}

		public static IProjectService ProjectService
		{
			get { return projectService; }
		}

		public static IUserService UserService
		{
			get { return userService; }
		}

		public static IWorkModelService WorkModelService
		{
			get { return workModelService; }
		}

		public static ISummaryServiceCache SummaryServiceCache
		{
			get { return summaryServiceCache; }
		}

		/// <summary>Decides, for every service, what happens when a connection fails.</summary>
		public static ConnectionFailed OnConnectionFailed
		{
			set
			{
				databaseProvider.OnConnectionFailed = value;
				licensingService.OnConnectionFailed = value;
				configurationProvider.OnConnectionFailed = value;
				timeEntryLoggingService.OnConnectionFailed = value;
				projectService.OnConnectionFailed = value;
				userService.OnConnectionFailed = value;
				workModelService.OnConnectionFailed = value;
				summaryServiceCache.OnConnectionFailed = value;
			}
		}
	}
}
