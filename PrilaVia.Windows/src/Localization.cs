using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;

namespace PrilaVia.Windows
{
	/// <summary>
	/// Hands out the readers of the localized texts. A reader's texts are plain XML files,
	/// &lt;BaseDirectoryReader&gt;/&lt;culture&gt;/&lt;reader name&gt;.xml, holding
	/// &lt;owner name="..."&gt;&lt;string key="..."&gt;text&lt;/string&gt;&lt;/owner&gt; elements.
	/// </summary>
	public class Localization
	{
		private static readonly Localization singleton = new Localization();
		private static string baseDirectoryReader = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "locale");
		private readonly Dictionary<string, ReadLocalization> readers = new Dictionary<string, ReadLocalization>();

		/// <summary>The one instance.</summary>
		public static Localization Singleton
		{
			get { return singleton; }
		}

		/// <summary>The folder holding one folder of text files per culture; &lt;program folder&gt;/locale unless set.</summary>
		public static string BaseDirectoryReader
		{
			get { return baseDirectoryReader; }
			set { baseDirectoryReader = value; }
		}

		/// <summary>The reader of the texts of the given name.</summary>
		public ReadLocalization GetReader(string source)
		{
			lock (this.readers)
			{
				ReadLocalization reader;
				if (!this.readers.TryGetValue(source, out reader))
				{
					reader = new ReadLocalization(source);
					this.readers[source] = reader;
				}
				return reader;
			}
		}
	}

	/// <summary>
	/// Reads the texts of one name for the current UI culture, falling back to the neutral
	/// culture and then to English. A key with no text reads as the key itself.
	/// </summary>
	public class ReadLocalization
	{
		private const string FallbackCulture = "en";
		private readonly string source;
		private readonly Dictionary<string, Dictionary<string, string>> textsByCulture = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>Creates the reader of the texts of the given name.</summary>
		public ReadLocalization(string source)
		{
			this.source = source;
		}

		/// <summary>The name of the texts read.</summary>
		public string Source
		{
			get { return this.source; }
		}

		/// <summary>The text of the key for the owner: an object (its type's name counts), a type or a name.</summary>
		public string GetRegisteredString(object owner, string key)
		{
			string ownerName = OwnerName(owner);
			CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
			List<string> cultures = new List<string>();
			for (; culture != null && culture.Name.Length > 0; culture = culture.Parent)
				cultures.Add(culture.Name);
			cultures.Add(FallbackCulture);

			foreach (string name in cultures)
			{
				string text;
				if (this.Texts(name).TryGetValue(ownerName + "/" + key, out text))
					return text;
			}
			return key;
		}

		/// <summary>The text of the key, given as an enum value, for the owner.</summary>
		public string GetRegisteredString(object owner, Enum key)
		{
			return this.GetRegisteredString(owner, key.ToString());
		}

		private static string OwnerName(object owner)
		{
			if (owner == null)
				return string.Empty;
			if (owner is string)
				return (string)owner;
			Type type = owner as Type;
			return (type != null ? type : owner.GetType()).Name;
		}

		private Dictionary<string, string> Texts(string cultureName)
		{
			lock (this.textsByCulture)
			{
				Dictionary<string, string> texts;
				if (this.textsByCulture.TryGetValue(cultureName, out texts))
					return texts;
				texts = new Dictionary<string, string>();
				string file = Path.Combine(Path.Combine(Localization.BaseDirectoryReader, cultureName), this.source + ".xml");
				if (File.Exists(file))
				{
					XmlDocument document = new XmlDocument();
					document.Load(file);
					foreach (XmlElement text in document.SelectNodes("/strings/owner/string"))
						texts[((XmlElement)text.ParentNode).GetAttribute("name") + "/" + text.GetAttribute("key")] = text.InnerText;
				}
				this.textsByCulture[cultureName] = texts;
				return texts;
			}
		}
	}
}
