/*
 * Defines the program's technical log and a log4net implementation of it. Each call looks up the
 * logger of the given type and writes at Info, Warn, Error or Debug level according to the method.
 */
using System;
using log4net;

namespace TellaLin.Facade
{
	/// <summary>
	/// The technical log of the program.
	/// </summary>
	public interface ITechLogService
	{
		void LogInformation(Type type, string message, params object[] args);
		void LogWarning(Type type, string message, params object[] args);
		void LogError(Type type, string message);
		void LogException(Type type, Exception exception);
		void LogMethodInvocation(Type type, string method, params object[] args);
		void LogUndefinedState(Type type, string method, object state);
	}

	/// <summary>
	/// Writes the technical log through log4net, with the logger of the calling type; the
	/// arguments of a message are appended to it.
	/// </summary>
	public class TechLogService : ITechLogService
	{
		/// <summary>
		/// With no arguments the message comes back unchanged; otherwise each argument goes through
		/// Convert.ToString, so a null argument gives an empty text. For example, ("Saved", 3, "x")
		/// gives "Saved 3, x".
		/// </summary>
		private static string Text(string message, object[] args)
		{
			if (args == null || args.Length == 0)
				return message;
			string[] texts = new string[args.Length];
			for (int i = 0; i < args.Length; i++)
				texts[i] = Convert.ToString(args[i]);
			return message + " " + string.Join(", ", texts);
		}

		public void LogInformation(Type type, string message, params object[] args)
		{
			LogManager.GetLogger(type).Info(Text(message, args));
		}

		public void LogWarning(Type type, string message, params object[] args)
		{
			LogManager.GetLogger(type).Warn(Text(message, args));
		}

		public void LogError(Type type, string message)
		{
			LogManager.GetLogger(type).Error(message);
		}

		public void LogException(Type type, Exception exception)
		{
			// Passes the exception along with its message so log4net can write its details; the
			// exception must not be null.
			LogManager.GetLogger(type).Error(exception.Message, exception);
		}

		public void LogMethodInvocation(Type type, string method, params object[] args)
		{
			// Written at Debug level, so it appears only when that level is enabled for the type's
			// logger.
			LogManager.GetLogger(type).Debug(Text("Call of " + method, args));
		}

		public void LogUndefinedState(Type type, string method, object state)
		{
			LogManager.GetLogger(type).Warn("Undefined state " + state + " in " + method);
		}
	}
}
