using System;
using System.Collections.Generic;
using System.Reflection;

namespace PrilaVia.Utils
{
	/// <summary>
	/// Copies objects seen through an interface into a class that implements it.
	/// </summary>
	public static class ObjectHelper
	{
		/// <summary>
		/// A copy of the source as a TStub (see ForceClone), so that changing it leaves the source
		/// as it was.
		/// </summary>
		public static TStub Clone<TStub, TInterface>(TInterface source)
			where TStub : class, TInterface, new()
		{
			return ForceClone<TStub, TInterface>(source);
		}

		/// <summary>
		/// A new TStub holding the values of the source's TInterface properties (those of its base
		/// interfaces too); a property the interface cannot set is set through the TStub's public
		/// property of that name where the value fits. Null gives null.
		/// </summary>
		public static TStub ForceClone<TStub, TInterface>(TInterface source)
			where TStub : class, TInterface, new()
		{
			if (source == null)
				return null;
			TStub result = new TStub();
			List<Type> interfaces = new List<Type>(typeof(TInterface).GetInterfaces());
			interfaces.Insert(0, typeof(TInterface));
			foreach (Type type in interfaces)
			{
				foreach (PropertyInfo property in type.GetProperties())
				{
					if (!property.CanRead || property.GetIndexParameters().Length > 0)
						continue;
					object value = property.GetValue(source, null);
					if (property.CanWrite)
					{
						property.SetValue(result, value, null);
						continue;
					}
					PropertyInfo target = typeof(TStub).GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
					if (target != null && target.CanWrite && target.GetSetMethod() != null
						&& (value == null ? !target.PropertyType.IsValueType : target.PropertyType.IsInstanceOfType(value)))
						target.SetValue(result, value, null);
				}
			}
			return result;
		}

		/// <summary>Each element of the source cloned as by Clone.</summary>
		public static List<TStub> CloneCollection<TStub, TInterface>(IEnumerable<TInterface> source)
			where TStub : class, TInterface, new()
		{
			List<TStub> result = new List<TStub>();
			if (source != null)
			{
				foreach (TInterface item in source)
					result.Add(Clone<TStub, TInterface>(item));
			}
			return result;
		}
	}
}
