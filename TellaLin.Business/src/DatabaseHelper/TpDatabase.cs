using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using PrilaVia.Data;
using TellaLin.Dao.Core;

namespace TellaLin.Business.DatabaseHelper
{
	/// <summary>
	/// Writes values as SQL literals.
	/// </summary>
	public interface ITypeMapper
	{
		/// <summary>The value as a literal of the database's SQL.</summary>
		string GetParamValueAsSQLString(object value);
	}

	/// <summary>
	/// A TellaLin database: runs SQL, after fitting it to the database's dialect.
	/// </summary>
	public interface ITpDatabase : INativePersister
	{
		/// <summary>The statement fitted to the database's SQL dialect.</summary>
		string PrepareSql(string sql);
		/// <summary>Writes values as literals of the database's SQL.</summary>
		ITypeMapper TypeMapper { get; }
	}

	/// <summary>
	/// The persister of an Access database. Access cannot run here, so no connection of this
	/// type is ever made; the type remains for the dialect tests of the updates.
	/// </summary>
	public abstract class TpAccessDatabase : ITpDatabase
	{
		public abstract string PrepareSql(string sql);
		public abstract ITypeMapper TypeMapper { get; }
		public abstract void Execute(string sql);
		public abstract void ExecuteWithParameter(string sql, object[] parameters);
		public abstract DataTable FillTable(string sql);
		public abstract DataTable FillTableWithParameter(string sql, object[] parameters);
		public abstract void Dispose();
	}

	/// <summary>
	/// The persister of a local database file, through SQLite. Every persister of one file
	/// shares one open connection, whose statements run one at a time; a logical transaction
	/// spans every statement on the file until it is committed. Each statement is fitted by
	/// PrepareSql before it runs.
	/// </summary>
	public class TpSQLiteDatabase : ITpDatabase, ITypeMapper
	{
		private class SharedConnection
		{
			public SqliteConnection Connection;
			public SqliteTransaction Transaction;
			public int Depth;
		}

		private static readonly Dictionary<string, SharedConnection> connections = new Dictionary<string, SharedConnection>();
		private readonly SharedConnection shared;

		/// <summary>Opens (or joins) the connection to the database file.</summary>
		public TpSQLiteDatabase(string file)
		{
			this.shared = Shared(file);
		}

		private static SharedConnection Shared(string file)
		{
			lock (connections)
			{
				SharedConnection shared;
				if (!connections.TryGetValue(file, out shared))
				{
					shared = new SharedConnection();
					shared.Connection = new SqliteConnection("Data Source=" + file + ";Version=3");
					shared.Connection.Open();
					connections[file] = shared;
				}
				return shared;
			}
		}

		/// <summary>Begins a transaction spanning every statement on the file until the matching commit.</summary>
		public static void BeginLogicalTransaction(string file)
		{
			SharedConnection shared = Shared(file);
			lock (shared)
			{
				if (shared.Depth++ == 0)
					shared.Transaction = shared.Connection.BeginTransaction();
			}
		}

		/// <summary>Commits the logical transaction begun last on the file.</summary>
		public static void CommitLogicalTransaction(string file)
		{
			SharedConnection shared = Shared(file);
			lock (shared)
			{
				if (shared.Depth > 0 && --shared.Depth == 0)
				{
					shared.Transaction.Commit();
					shared.Transaction = null;
				}
			}
		}

		/// <summary>Rolls back the logical transaction of the file, with every one begun inside it.</summary>
		public static void RollbackLogicalTransaction(string file)
		{
			SharedConnection shared = Shared(file);
			lock (shared)
			{
				if (shared.Depth == 0)
					return;
				shared.Depth = 0;
				shared.Transaction.Rollback();
				shared.Transaction = null;
			}
		}

		#region ITpDatabase Members

		/// <summary>
		/// Maps what SQLite lacks: IsNull(a,b) becomes IfNull(a,b), a table-qualified column after
		/// SET loses its table, and Access's "x + Date()" becomes today's date with the time of x.
		/// </summary>
		public string PrepareSql(string sql)
		{
			sql = Regex.Replace(sql, @"\bIsNull\s*\(", "IfNull(", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bSET\s+[\w\[\]]+\.([\w\[\]]+)\s*=", "SET $1 =", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"([\w\.\[\]]+)\s*\+\s*Date\(\)", "(date('now','localtime') || ' ' || time($1))", RegexOptions.IgnoreCase);
			return sql;
		}

		/// <summary>This persister writes the literals itself.</summary>
		public ITypeMapper TypeMapper
		{
			get { return this; }
		}

		/// <summary>Runs a statement.</summary>
		public void Execute(string sql)
		{
			this.ExecuteWithParameter(sql, null);
		}

		/// <summary>Runs a statement with the parameter values @p01, @p02, ...</summary>
		public void ExecuteWithParameter(string sql, object[] parameters)
		{
			lock (this.shared)
			{
				using (SqliteCommand command = this.Command(sql, parameters))
					command.ExecuteNonQuery();
			}
		}

		/// <summary>The rows a query returns.</summary>
		public DataTable FillTable(string sql)
		{
			return this.FillTableWithParameter(sql, null);
		}

		/// <summary>The rows a query with the parameter values @p01, @p02, ... returns.</summary>
		public DataTable FillTableWithParameter(string sql, object[] parameters)
		{
			lock (this.shared)
			{
				using (SqliteCommand command = this.Command(sql, parameters))
				using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
				{
					DataTable table = new DataTable();
					adapter.Fill(table);
					return table;
				}
			}
		}

		/// <summary>Leaves the shared connection open for the other persisters of the file.</summary>
		public void Dispose()
		{
		}

		#endregion

		private SqliteCommand Command(string sql, object[] parameters)
		{
			SqliteCommand command = this.shared.Connection.CreateCommand();
			command.CommandText = this.PrepareSql(sql);
			command.Transaction = this.shared.Transaction;
			if (parameters != null)
			{
				for (int i = 0; i < parameters.Length; i++)
					command.Parameters.AddWithValue("@p" + (i + 1).ToString("00"), ToDbValue(parameters[i]));
			}
			return command;
		}

		/// <summary>An entity is stored by its id, an enum by its number, null as NULL.</summary>
		private static object ToDbValue(object value)
		{
			if (value == null)
				return DBNull.Value;
			IEntity entity = value as IEntity;
			if (entity != null)
				return entity.Id;
			if (value is Enum)
				return Convert.ToInt32(value);
			return value;
		}

		#region ITypeMapper Members

		/// <summary>The value as an SQLite literal; a Guid as the blob it is stored as.</summary>
		public string GetParamValueAsSQLString(object value)
		{
			value = ToDbValue(value);
			if (value == DBNull.Value)
				return "NULL";
			if (value is Guid)
			{
				StringBuilder hex = new StringBuilder("X'");
				foreach (byte b in ((Guid)value).ToByteArray())
					hex.Append(b.ToString("X2"));
				return hex.Append("'").ToString();
			}
			if (value is bool)
				return (bool)value ? "1" : "0";
			if (value is DateTime)
				value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
			if (value is string)
				return "'" + ((string)value).Replace("'", "''") + "'";
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
