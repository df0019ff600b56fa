// Stand-in for Spring.NET's object container (outside code that no registry serves): a file
// resource and an XML object factory that reads the object definitions our config files use,
// <objects><object id="..." type="Namespace.Type, Assembly" singleton="true|false"/></objects>,
// and creates each object with its parameterless constructor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Spring.Core.IO
{
	/// <summary>
	/// A source of object definitions.
	/// </summary>
	public interface IResource
	{
		/// <summary>Opens the definitions for reading.</summary>
		Stream InputStream { get; }
	}

	/// <summary>
	/// Object definitions in a file.
	/// </summary>
	public class FileSystemResource : IResource
	{
		private readonly string path;

		/// <summary>Names the file.</summary>
		public FileSystemResource(string path)
		{
			this.path = path;
		}

		/// <summary>Opens the file.</summary>
		public Stream InputStream
		{
			get { return File.OpenRead(this.path); }
		}
	}
}

namespace Spring.Objects.Factory
{
	/// <summary>
	/// Hands out objects by name.
	/// </summary>
	public interface IObjectFactory
	{
		/// <summary>The object of that name.</summary>
		object GetObject(string name);
	}
}

namespace Spring.Objects.Factory.Xml
{
	using Spring.Core.IO;

	/// <summary>
	/// Hands out the objects an XML resource defines; a singleton (the default) is created once.
	/// </summary>
	public class XmlObjectFactory : Spring.Objects.Factory.IObjectFactory
	{
		private readonly Dictionary<string, XmlElement> definitions = new Dictionary<string, XmlElement>();
		private readonly Dictionary<string, object> singletons = new Dictionary<string, object>();

		/// <summary>Reads the definitions.</summary>
		public XmlObjectFactory(IResource resource)
		{
			XmlDocument document = new XmlDocument();
			using (Stream stream = resource.InputStream)
				document.Load(stream);
			foreach (XmlElement element in document.GetElementsByTagName("object"))
				this.definitions[element.GetAttribute("id")] = element;
		}

		/// <summary>The object of that name; throws for a name not defined or a type not found.</summary>
		public object GetObject(string name)
		{
			lock (this.singletons)
			{
				object result;
				if (this.singletons.TryGetValue(name, out result))
					return result;
				XmlElement definition;
				if (!this.definitions.TryGetValue(name, out definition))
					throw new ArgumentException("No object named '" + name + "' is defined.", "name");
				Type type = Type.GetType(definition.GetAttribute("type"), true);
				result = Activator.CreateInstance(type);
				if (definition.GetAttribute("singleton") != "false")
					this.singletons[name] = result;
				return result;
			}
		}
	}
}
