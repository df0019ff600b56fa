using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PrilaVia.Data.Exceptions;

namespace PrilaVia.Data.Queries
{
	/// <summary>
	/// Told of a statement that failed; sets continueExecution to go on with the next one.
	/// </summary>
	public delegate void SqlFileFailed(string sql, SqlCoreException exception, out bool continueExecution);

	/// <summary>
	/// A script of SQL statements, each ended by a semicolon; lines starting with -- are
	/// comments. The text's encoding is told by its byte order mark (UTF-8 without one).
	/// </summary>
	public class SqlFile
	{
		private readonly List<string> statements = new List<string>();

		/// <summary>Reads the script from the stream.</summary>
		public SqlFile(Stream stream)
		{
			string text;
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true))
				text = reader.ReadToEnd();

			StringBuilder statement = new StringBuilder();
			bool quoted = false;
			foreach (string line in text.Split('\n'))
			{
				if (!quoted && line.TrimStart().StartsWith("--"))
					continue;
				foreach (char c in line.TrimEnd('\r') + "\n")
				{
					if (c == '\'')
						quoted = !quoted;
					if (c == ';' && !quoted)
					{
						this.Add(statement);
						continue;
					}
					statement.Append(c);
				}
			}
			this.Add(statement);
		}

		private void Add(StringBuilder statement)
		{
			string sql = statement.ToString().Trim();
			if (sql.Length > 0)
				this.statements.Add(sql);
			statement.Length = 0;
		}

		/// <summary>Runs the statements in order. A failing one is handed to onFailed; when that
		/// does not go on, the failure is thrown.</summary>
		public void ExecuteScript(INativePersister database, SqlFileFailed onFailed)
		{
			foreach (string sql in this.statements)
			{
				try
				{
					database.Execute(sql);
				}
				catch (Exception e)
				{
					SqlCoreException failure = new SqlCoreException(sql, e);
					bool continueExecution = false;
					if (onFailed != null)
						onFailed(sql, failure, out continueExecution);
					if (!continueExecution)
						throw failure;
				}
			}
		}
	}
}
