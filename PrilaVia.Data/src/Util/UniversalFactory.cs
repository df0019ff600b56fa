using System;
using System.Collections.Generic;
using System.Reflection;

namespace PrilaVia.Data.Util
{
	/// <summary>
	/// Knows where objects are stored: a type's table is TP_ and its name in capitals, its
	/// columns are its public read and write properties in capitals (IsNew aside).
	/// </summary>
	public class UniversalFactory
	{
		/// <summary>The table the objects of the type are stored in.</summary>
		public string GetTableName(Type type)
		{
			return "TP_" + type.Name.ToUpperInvariant();
		}

		/// <summary>The object's column values by column name.</summary>
		public Dictionary<string, object> GetColumnValues(object o)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (PropertyInfo property in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite && property.Name != "IsNew" && property.GetIndexParameters().Length == 0)
					values[property.Name.ToUpperInvariant()] = property.GetValue(o, null);
			}
			return values;
		}
	}
}
