using System;
using System.Data;
using System.Globalization;
using PrilaVia.Data;
using PrilaVia.Data.Util;
using TellaLin.Business.DatabaseHelper;
using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;

namespace TellaLin.Business
{
	/// <summary>
	/// Base of the local services: reaches the database of a connection.
	/// </summary>
	public abstract class BusinessServiceBase
	{
		/// <summary>The version of the database schema this program works with.</summary>
		public const string CurrentVersion = "1.93";

		/// <summary>Decides what happens when the service's connection fails.</summary>
		public ConnectionFailed OnConnectionFailed { get; set; }

		/// <summary>A mapper over the connection's database.</summary>
		protected ObjectMapper CreateMapper(ITellaLinConnection connection)
		{
			return new ObjectMapper(new UniversalFactory(), this.GetPersister(connection), Transactions.Automatic);
		}

		/// <summary>
		/// The persister of the connection's database; reads the version the database holds into
		/// the connection's PhysicalDatabaseVersion and DatabaseVersion.
		/// </summary>
		protected IPersister GetPersister(ITellaLinConnection connection)
		{
			ITpDatabase database = Database(connection);
			connection.DatabaseVersion = connection.PhysicalDatabaseVersion = ReadVersion(database);
			return database;
		}

		/// <summary>The persister of the connection's database file.</summary>
		protected static ITpDatabase Database(ITellaLinConnection connection)
		{
			return new TpSQLiteDatabase(connection.ConnectionString);
		}

		/// <summary>
		/// The highest version stored in the application version table; 1.82 for a database of
		/// 1.82 tables without that table, 0 for an empty one.
		/// </summary>
		protected static double ReadVersion(ITpDatabase database)
		{
			DataTable tables = database.FillTableWithParameter("SELECT name FROM sqlite_master WHERE type = 'table' AND name IN (@p01, @p02)", new object[] { "TP_APPVERSION", "TP_ANWENDER" });
			bool hasVersions = false;
			foreach (DataRow row in tables.Rows)
				hasVersions |= (string)row["name"] == "TP_APPVERSION";
			if (!hasVersions)
				return tables.Rows.Count > 0 ? 1.82 : 0.0;

			double version = 0.0;
			foreach (DataRow row in database.FillTableWithParameter("SELECT VERSION FROM TP_APPVERSION WHERE APPKEY = @p01", new object[] { "Tp" }).Rows)
				version = Math.Max(version, ParseVersion((string)row["VERSION"]));
			return version;
		}

		/// <summary>The major and minor part of a version ("1.90.0.1" gives "1.90").</summary>
		protected static string TruncVersion(string version)
		{
			string[] parts = version.Split('.');
			return parts.Length > 2 ? parts[0] + "." + parts[1] : version;
		}

		/// <summary>The version as a number ("1.90" gives 1.90).</summary>
		protected static double ParseVersion(string version)
		{
			return double.Parse(TruncVersion(version), CultureInfo.InvariantCulture);
		}

		/// <summary>The rows a query with the parameter values @p01, @p02, ... returns.</summary>
		protected static DataTable Query(ITellaLinConnection connection, string sql, params object[] parameters)
		{
			using (ITpDatabase database = Database(connection))
				return database.FillTableWithParameter(sql, parameters);
		}

		/// <summary>Runs a statement with the parameter values @p01, @p02, ...</summary>
		protected static void Run(ITellaLinConnection connection, string sql, params object[] parameters)
		{
			using (ITpDatabase database = Database(connection))
				database.ExecuteWithParameter(sql, parameters);
		}

		/// <summary>The column's value, or the type's default for NULL.</summary>
		protected static T Value<T>(DataRow row, string column)
		{
			object value = row[column];
			if (value == DBNull.Value)
				return default(T);
			if (typeof(T).IsEnum)
				return (T)Enum.ToObject(typeof(T), Convert.ToInt32(value));
			if (value is T)
				return (T)value;
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Tells what a user's rights allow.
	/// </summary>
	public class UserRightsWrapper
	{
		private readonly UserRights rights;

		/// <summary>Wraps the given rights.</summary>
		public UserRightsWrapper(UserRights rights)
		{
			this.rights = rights;
		}

		/// <summary>True when the rights reach beyond viewing: the user may log and change data.</summary>
		public bool HasTheRightToFullAccess
		{
			get { return (int)this.rights >= (int)UserRights.TimeAdmin; }
		}
	}
}
