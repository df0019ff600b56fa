using System;
using System.Collections.Generic;
using System.Text;
using PrilaVia.Data.Util;

namespace PrilaVia.Data
{
	/// <summary>
	/// Saves objects through a persister, in the tables the factory names for them. Disposing
	/// the mapper disposes its persister.
	/// </summary>
	public class ObjectMapper : IDisposable
	{
		private readonly UniversalFactory factory;
		private readonly IPersister persister;
		private readonly Transactions transactions;

		/// <summary>Creates a mapper over the given persister.</summary>
		public ObjectMapper(UniversalFactory factory, IPersister persister, Transactions transactions)
		{
			this.factory = factory;
			this.persister = persister;
			this.transactions = transactions;
		}

		/// <summary>The persister the mapper saves through.</summary>
		public IPersister Persister
		{
			get { return this.persister; }
		}

		/// <summary>Inserts the object's own values as one row, without the objects it refers to.</summary>
		public void FlatSave(object o)
		{
			INativePersister database = (INativePersister)this.persister;
			Dictionary<string, object> values = this.factory.GetColumnValues(o);
			StringBuilder columns = new StringBuilder();
			StringBuilder names = new StringBuilder();
			List<object> parameters = new List<object>();
			foreach (KeyValuePair<string, object> value in values)
			{
				if (parameters.Count > 0)
				{
					columns.Append(", ");
					names.Append(", ");
				}
				parameters.Add(value.Value);
				columns.Append(value.Key);
				names.Append("@p").Append(parameters.Count.ToString("00"));
			}
			database.ExecuteWithParameter(
				"INSERT INTO " + this.factory.GetTableName(o.GetType()) + " (" + columns + ") VALUES (" + names + ")",
				parameters.ToArray());
		}

		/// <summary>Disposes the persister.</summary>
		public void Dispose()
		{
			this.persister.Dispose();
		}
	}
}
