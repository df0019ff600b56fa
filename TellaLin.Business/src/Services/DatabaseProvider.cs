using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PrilaVia.Data;
using PrilaVia.Data.Queries;
using PrilaVia.Data.Repository;
using PrilaVia.Model.PublicHolidays;
using TellaLin.Business.DatabaseHelper;
using TellaLin.Dao;
using TellaLin.Dao.Core;
using TellaLin.Interfaces;
using TellaLin.Interfaces.Core;
using TellaLin.Interfaces.DatabaseProvider;

namespace TellaLin.Business
{
	/// <summary>
	/// The local database provider: database files reached through SQLite.
	/// </summary>
	public class DatabaseProvider : BusinessServiceBase, IDatabaseProvider
	{
		/// <summary>The schema script, in the SqlScripts folder beside this assembly.</summary>
		public const string SchemaScript = "TellaLin.SQLite.sql";

		/// <summary>Throws DatabaseNotAvailableException for a missing file or one that is no database.</summary>
		public void IsDatabaseAvailable(ITellaLinConnection connection)
		{
			if (string.IsNullOrEmpty(connection.ConnectionString) || !File.Exists(connection.ConnectionString))
				throw new DatabaseNotAvailableException("The database file '" + connection.ConnectionString + "' does not exist.");
			try
			{
				Query(connection, "SELECT count(*) FROM sqlite_master");
			}
			catch (Exception e)
			{
				throw new DatabaseNotAvailableException("The file '" + connection.ConnectionString + "' is no database: " + e.Message);
			}
		}

		/// <summary>Throws DatabaseNotAvailableException unless the database holds the current schema version.</summary>
		public void IsDatabaseValid(ITellaLinConnection connection)
		{
			double version = this.GetDatabaseVersion(connection);
			if (version != ParseVersion(CurrentVersion))
				throw new DatabaseNotAvailableException(string.Format(
					"The database has version {0}; this program needs version {1}.", version.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), CurrentVersion));
		}

		/// <summary>The version the database holds.</summary>
		public double GetDatabaseVersion(ITellaLinConnection connection)
		{
			using (this.GetPersister(connection))
				return connection.PhysicalDatabaseVersion;
		}

		/// <summary>A new, empty connection to a local database file.</summary>
		public ITellaLinConnection CreateConnection()
		{
			TellaLinConnection connection = new TellaLinConnection();
			connection.TpDatabaseType = TpDatabaseType.SQLite;
			return connection;
		}

		/// <summary>Creates the database file with the current schema.</summary>
		public void CreateDatabase(ITellaLinConnection connection)
		{
			if (File.Exists(connection.ConnectionString))
				throw new TellaLinException("The database file '" + connection.ConnectionString + "' exists already.");
			string script = Path.Combine(Path.Combine(Path.GetDirectoryName(new Uri(typeof(DatabaseProvider).Assembly.CodeBase).LocalPath), "SqlScripts"), SchemaScript);
			using (ITpDatabase database = Database(connection))
			using (Stream stream = File.OpenRead(script))
				new SqlFile(stream).ExecuteScript(database, null);

			AppVersion version = new AppVersion();
			version.AppKey = "Tp";
			version.InstallDate = DateTime.Now;
			version.Version = CurrentVersion;
			using (ObjectMapper mapper = this.CreateMapper(connection))
				mapper.FlatSave(version);
			connection.DatabaseVersion = connection.PhysicalDatabaseVersion = ParseVersion(CurrentVersion);
		}

		/// <summary>Stores the given countries, with the districts of each.</summary>
		public void PreFillDatabase(ITellaLinConnection connection, List<ICountry> holidayDefinitions)
		{
			foreach (ICountry country in holidayDefinitions)
			{
				Guid countryId = ((IEntity)country).Id;
				Run(connection, "INSERT INTO PH_COUNTRY (ID, NAME) VALUES (@p01, @p02)", countryId, country.Name);
				CountryStub stub = country as CountryStub;
				if (stub == null || stub.Districts == null)
					continue;
				foreach (DistrictStub district in stub.Districts)
					Run(connection, "INSERT INTO PH_DISTRICT (ID, COUNTRY, NAME) VALUES (@p01, @p02, @p03)", district.Id, countryId, district.Name);
			}
		}

		/// <summary>Begins a transaction spanning every statement on the database until committed.</summary>
		public void BeginLogicalTransaction(ITellaLinConnection connection)
		{
			TpSQLiteDatabase.BeginLogicalTransaction(connection.ConnectionString);
		}

		/// <summary>Commits the transaction begun last.</summary>
		public void CommitLogicalTransaction(ITellaLinConnection connection)
		{
			TpSQLiteDatabase.CommitLogicalTransaction(connection.ConnectionString);
		}

		/// <summary>Not available locally.</summary>
		public List<IntegrityInfo> CheckDatabaseIntegrity(ITellaLinConnection connection)
		{
			throw new MethodNotAvailableException("CheckDatabaseIntegrity", "Connection", connection.ConnectionString);
		}

		/// <summary>The version of the application key installed last; null when none is stored.</summary>
		public IAppVersion GetAppVersion(ITellaLinConnection connection, string applicationKey)
		{
			DataTable table = Query(connection, "SELECT ID, APPKEY, VERSION, INSTALLDATE, ISINCONSISTENT FROM TP_APPVERSION WHERE APPKEY = @p01 ORDER BY INSTALLDATE DESC", applicationKey);
			if (table.Rows.Count == 0)
				return null;
			AppVersionStub version = new AppVersionStub();
			version.Id = Value<Guid>(table.Rows[0], "ID");
			version.IsNew = false;
			version.AppKey = Value<string>(table.Rows[0], "APPKEY");
			version.Version = Value<string>(table.Rows[0], "VERSION");
			version.InstallDate = Value<DateTime>(table.Rows[0], "INSTALLDATE");
			version.IsInconsistent = Value<bool>(table.Rows[0], "ISINCONSISTENT");
			return version;
		}
	}
}
