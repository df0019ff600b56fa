using System;
using System.Runtime.Serialization;

namespace PrilaVia.Data.Exceptions
{
	/// <summary>
	/// A statement failed in the database.
	/// </summary>
	[Serializable]
	public class SqlCoreException : Exception
	{
		/// <summary>Creates the exception of the failed statement.</summary>
		public SqlCoreException(string sql, Exception inner)
			: base(inner.Message + " [" + sql + "]", inner)
		{
			this.Sql = sql;
		}

		protected SqlCoreException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>The statement that failed.</summary>
		public string Sql { get; private set; }
	}
}
