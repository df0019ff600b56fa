using System;
using System.Collections.Generic;

namespace PrilaVia.Utils
{
	/// <summary>
	/// Takes the value of a command line argument.
	/// </summary>
	public delegate void ArgumentDelegate(string value);

	/// <summary>
	/// Parses a program's command line: each argument is "/name value", "/name:value" or
	/// "/name=value" (or with "-"), and is handed to the handler added for its name; the case of
	/// names is ignored, and arguments nobody handles are passed over.
	/// </summary>
	public class CommandLine
	{
		private readonly Dictionary<string, ArgumentDelegate> handlers = new Dictionary<string, ArgumentDelegate>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, string> descriptions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Adds the handler of an argument.</summary>
		public void AddArgument(string name, ArgumentDelegate handler, string description)
		{
			this.handlers[name] = handler;
			this.descriptions[name] = description;
		}

		/// <summary>Hands each argument to its handler.</summary>
		public virtual void ParseParameters(string[] args)
		{
			if (args == null)
				return;
			for (int i = 0; i < args.Length; i++)
			{
				string arg = args[i];
				if (arg.Length < 2 || (arg[0] != '/' && arg[0] != '-'))
					continue;
				string name = arg.Substring(1);
				string value = null;
				int separator = name.IndexOfAny(new char[] { ':', '=' });
				if (separator >= 0)
				{
					value = name.Substring(separator + 1);
					name = name.Substring(0, separator);
				}
				else if (i + 1 < args.Length && !args[i + 1].StartsWith("/") && !args[i + 1].StartsWith("-"))
					value = args[++i];
				ArgumentDelegate handler;
				if (this.handlers.TryGetValue(name, out handler))
					handler(value);
			}
		}
	}
}
