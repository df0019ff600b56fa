using System.Configuration;
using TellaLin.ClientInterfaces.ConfigurationProvider;
using TellaLin.Dao;
using TellaLin.Facade;

namespace TellaLin.ClientFacade
{
	/// <summary>
	/// Reads the default connection from the program's config file (appSettings): a database
	/// file in "DefaultDatabase", or a web database in "DefaultWebServer" (address),
	/// "DefaultDbAlias" and "DefaultUserName".
	/// </summary>
	public class TpClientGuiProvider : ITpClientGuiProvider
	{
		/// <summary>The connection the config file sets; an empty one when it sets none.</summary>
		public ITellaLinConnection GetDefaultConnection()
		{
			TellaLinConnection connection = (TellaLinConnection)Factory.DatabaseProvider.CreateConnection();
			string webServer = ConfigurationManager.AppSettings["DefaultWebServer"];
			if (!string.IsNullOrEmpty(webServer))
			{
				connection.TpDatabaseType = TpDatabaseType.TPWDB20;
				connection.Url = webServer;
				connection.DbAlias = ConfigurationManager.AppSettings["DefaultDbAlias"];
				connection.UserName = ConfigurationManager.AppSettings["DefaultUserName"];
				connection.ConnectionString = connection.QualifiedUrl + "/" + connection.DbAlias;
			}
			else
				connection.ConnectionString = ConfigurationManager.AppSettings["DefaultDatabase"];
			return connection;
		}
	}
}
