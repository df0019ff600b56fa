using System;

namespace TellaLin.Dao
{
	/// <summary>
	/// The kind of database a connection points at. Each name is also part of the update script
	/// names (update19x.&lt;name&gt;.sql).
	/// </summary>
	public enum TpDatabaseType
	{
		/// <summary>A local database file, reached through SQLite.</summary>
		SQLite = 0,
		/// <summary>A database behind the suite's web server, reached through its web services.</summary>
		TPWDB20 = 1,
		/// <summary>Same type as <see cref="TPWDB20"/>.</summary>
		WebServer = TPWDB20
	}

	/// <summary>
	/// The connection that every service call is given.
	/// </summary>
	public interface ITellaLinConnection
	{
		/// <summary>True when the connection points at no database.</summary>
		bool IsEmpty { get; }
		/// <summary>The kind of database.</summary>
		TpDatabaseType TpDatabaseType { get; }
		/// <summary>The logon user's id, set when the principal is initialized.</summary>
		Guid CurrentUserId { get; set; }
		/// <summary>The connection string (the database file of a local connection).</summary>
		string ConnectionString { get; }
		/// <summary>The name shown to the user.</summary>
		string DisplayName { get; }
		/// <summary>The web server's address.</summary>
		string Url { get; }
		/// <summary>The path of the web services below <see cref="Url"/>.</summary>
		string ExtendWebServiceUrl { get; }
		/// <summary>The database alias on the web server.</summary>
		string DbAlias { get; }
		/// <summary>The password of the database alias.</summary>
		string Password { get; }
		/// <summary>The user name on the web server.</summary>
		string UserName { get; }
		/// <summary>The user's password on the web server.</summary>
		string UserPassword { get; }
		/// <summary>The address of the web services.</summary>
		string QualifiedUrl { get; }
		/// <summary>The version the database holds.</summary>
		double PhysicalDatabaseVersion { get; set; }
		/// <summary>The version the connection works with.</summary>
		double DatabaseVersion { get; set; }
	}

	/// <summary>
	/// A connection to a local database file or to a database behind the web server.
	/// </summary>
	[Serializable]
	public class TellaLinConnection : ITellaLinConnection
	{
		#region ITellaLinConnection Members

		/// <summary>True when neither a connection string nor a web address is set.</summary>
		public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(this.ConnectionString) && string.IsNullOrEmpty(this.Url); }
		}

		/// <summary>The kind of database.</summary>
		public TpDatabaseType TpDatabaseType { get; set; }

		/// <summary>The logon user's id.</summary>
		public Guid CurrentUserId { get; set; }

		/// <summary>The connection string; for a local database the path of its file.</summary>
		public string ConnectionString { get; set; }

		/// <summary>The database file, or alias and address of a web database.</summary>
		public string DisplayName
		{
			get
			{
				return this.TpDatabaseType == TpDatabaseType.TPWDB20
					? this.DbAlias + " (" + this.QualifiedUrl + ")"
					: this.ConnectionString;
			}
		}

		/// <summary>The web server's address.</summary>
		public string Url { get; set; }

		/// <summary>The path of the web services below <see cref="Url"/>.</summary>
		public string ExtendWebServiceUrl { get; set; }

		/// <summary>The database alias on the web server.</summary>
		public string DbAlias { get; set; }

		/// <summary>The password of the database alias.</summary>
		public string Password { get; set; }

		/// <summary>The user name on the web server.</summary>
		public string UserName { get; set; }

		/// <summary>The user's password on the web server.</summary>
		public string UserPassword { get; set; }

		/// <summary>The web server's address followed by the path of its web services.</summary>
		public string QualifiedUrl
		{
			get
			{
				if (string.IsNullOrEmpty(this.ExtendWebServiceUrl))
					return this.Url;
				return (this.Url ?? string.Empty).TrimEnd('/') + "/" + this.ExtendWebServiceUrl.TrimStart('/');
			}
		}

		/// <summary>The version the database holds.</summary>
		public double PhysicalDatabaseVersion { get; set; }

		/// <summary>The version the connection works with.</summary>
		public double DatabaseVersion { get; set; }

		#endregion
	}
}
