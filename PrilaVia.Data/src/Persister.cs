using System;
using System.Data;

namespace PrilaVia.Data
{
	/// <summary>
	/// Stores objects in a database.
	/// </summary>
	public interface IPersister : IDisposable
	{
	}

	/// <summary>
	/// A persister that runs SQL statements of its database. Values are handed in as parameters
	/// named @p01, @p02, ... in their order.
	/// </summary>
	public interface INativePersister : IPersister
	{
		/// <summary>Runs a statement.</summary>
		void Execute(string sql);
		/// <summary>Runs a statement with the given parameter values.</summary>
		void ExecuteWithParameter(string sql, object[] parameters);
		/// <summary>The rows a query returns.</summary>
		DataTable FillTable(string sql);
		/// <summary>The rows a query with the given parameter values returns.</summary>
		DataTable FillTableWithParameter(string sql, object[] parameters);
	}

	/// <summary>
	/// Who ends the transactions of an ObjectMapper.
	/// </summary>
	public enum Transactions
	{
		/// <summary>The caller begins and ends transactions.</summary>
		Manual,
		/// <summary>Every save is a transaction of its own.</summary>
		Automatic
	}
}
