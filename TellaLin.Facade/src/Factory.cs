/*
 * Builds every service once, in the static field initializers, each inside its Switch, and hands
 * them out through static properties. Each property except the technical log and the summary cache
 * passes its service through Advised, which builds a Spring AOP proxy on the first read and
 * returns that same proxy on every later read. The OnConnectionFailed setter gives one handler to
 * every Switch and to the cache. It sets the wrapped objects themselves, not the proxies, so
 * proxies already handed out see the new handler too.
 */
using System;
using Spring.Aop.Framework;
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
using TellaLin.WebServicesClient.Core;

namespace TellaLin.Facade
{
	/// <summary>
	/// Hands out the services: each is the Switch that routes its calls to the local service
	/// or, on a web connection, to the web server, behind a proxy that passes every call
	/// through the RemoteExceptionAdvisor.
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
		/// <summary>
		/// The summary cache is neither put in a Switch nor wrapped in a proxy here.
		/// </summary>
		private static readonly ISummaryServiceCache summaryServiceCache = new SummaryServiceCache();

		/// <summary>
		/// One advisor instance serves as the advice of every proxy built below.
		/// </summary>
		private static readonly RemoteExceptionAdvisor advisor = new RemoteExceptionAdvisor();
		/// <summary>
		/// Maps each service object to its proxy and fills up lazily, one entry per service on the
		/// first read of its property.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<object, object> proxies = new System.Collections.Generic.Dictionary<object, object>();

		/// <summary>The service behind a proxy that passes its calls through the advisor; one proxy a service.</summary>
		private static T Advised<T>(T service)
		{
			// The lock makes the lookup and the insert one step, so two threads reading a property
			// at once cannot each build a proxy for the same service.
			lock (proxies)
			{
				object proxy;
				if (!proxies.TryGetValue(service, out proxy))
				{
					// The proxy is built for the interface T around the service, with the shared
					// advisor added as its advice.
					ProxyFactory factory = new ProxyFactory(service, typeof(T));
					factory.AddAdvice(advisor);
					proxy = factory.GetProxy();
					proxies[service] = proxy;
				}
				return (T)proxy;
			}
		}

		/// <summary>The technical log.</summary>
		public static ITechLogService TechLogService
		{
			// Returned without a proxy, so its calls do not pass through the advisor.
			get { return techLogService; }
		}

		public static IDatabaseProvider DatabaseProvider
		{
			get { return Advised<IDatabaseProvider>(databaseProvider); }
		}

		public static ILicensingService TpClientLicensingService
		{
			get { return Advised<ILicensingService>(licensingService); }
		}

		public static IConfigurationProvider ConfigurationProvider
		{
			get { return Advised<IConfigurationProvider>(configurationProvider); }
		}

		public static ITimeEntryLoggingService TimeEntryLoggingService
		{
			get { return Advised<ITimeEntryLoggingService>(timeEntryLoggingService); }
		}

		public static IProjectService ProjectService
		{
			get { return Advised<IProjectService>(projectService); }
		}

		public static IUserService UserService
		{
			get { return Advised<IUserService>(userService); }
		}

		public static IWorkModelService WorkModelService
		{
			get { return Advised<IWorkModelService>(workModelService); }
		}

		public static ISummaryServiceCache SummaryServiceCache
		{
			get { return summaryServiceCache; }
		}

		/// <summary>Decides, for every service, what happens when a connection fails.</summary>
		public static ConnectionFailed OnConnectionFailed
		{
			// There is no getter, because the handler is kept only inside the Switches and the
			// cache; the technical log gets none.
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
