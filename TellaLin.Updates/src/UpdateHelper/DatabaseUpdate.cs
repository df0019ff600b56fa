/*
 * Base class for one database upgrade. Subclasses supply the pre and post SQL script names for
 * each database type, the version check, and the work done between the two scripts. DoUpdate first
 * checks that each named script exists in the SqlScripts folder beside the assembly. It then calls
 * BeginUpdate, runs the pre script, calls InternalUpdate, runs the post script and finishes with
 * CommitUpdate. A step counter is passed by reference through these calls, so progress messages
 * carry a running number for OnInformation subscribers.
 */
namespace TellaLin.Updates.UpdateHelper
{
	using System;
	using System.IO;
	using System.Text;

	using PrilaVia.Data;
	using PrilaVia.Data.Exceptions;
	using PrilaVia.Data.Queries;
	using PrilaVia.Data.Util;

	using TellaLin.Business;
	using TellaLin.Dao;
	using TellaLin.Dao.Core;
	using TellaLin.Interfaces;
	using TellaLin.Interfaces.Exceptions;
	using TellaLin.Facade;

	public abstract class DatabaseUpdate : BusinessServiceBase, IUpdateService
	{
		/// <summary>
		/// Message keys passed to PublishInformation; FileNotFound is published with the missing
		/// path as its argument.
		/// </summary>
		enum Resources
		{
			FileNotFound,
			ExecuteUpdateScript,
			ExecuteUpdatePostScript,
		}

		/// <summary>
		/// Empty type whose single instance is passed as the caller of every published message.
		/// </summary>
		class ResourceClass
		{
		}

		private event UpdateInformDelegate information;

		private readonly ResourceClass resourceClass = new ResourceClass();

		protected DatabaseUpdate() {}

		#region IUpdateService Members

		public event UpdateInformDelegate OnInformation
		{
			add
			{
				this.information += value;
			}
			remove
			{
				this.information -= value;
			}
		}

		protected abstract string GetPreSqlScript(TpDatabaseType dbType);

		protected abstract string GetPostSqlScript(TpDatabaseType dbType);

		/// <summary>
		/// Subclasses decide from the physical database version whether this update applies.
		/// </summary>
		protected abstract bool CanVersionUpdated(double version);

		public bool CheckUpdateVersion(ITellaLinConnection connection)
		{
			bool retVal;

			using(this.CreateMapper(connection))
			{
				retVal = CanVersionUpdated(connection.PhysicalDatabaseVersion);
			}

			return retVal;
		}

		/// <summary>
		/// Checks both scripts instead of stopping at the first missing one, so every absent file
		/// is reported; a null name means that script is not needed and passes.
		/// </summary>
		private bool CheckPreRequisites(ITellaLinConnection connection, int currentStep)
		{
			bool retVal = true;

			string preUpdateScriptName = GetPreSqlScript(connection.TpDatabaseType);
			if(
				(preUpdateScriptName != null) &&
				!File.Exists(StartUpPath+"\\SqlScripts\\" + preUpdateScriptName)
				)
			{
				this.PublishInformation(resourceClass, Resources.FileNotFound, currentStep, " " + StartUpPath + "\\SqlScripts\\" + preUpdateScriptName);
				retVal = false;
			}

			string postUpdateScriptName = GetPostSqlScript(connection.TpDatabaseType);
			if(
				(postUpdateScriptName != null) &&
				!File.Exists(StartUpPath+"\\SqlScripts\\" + postUpdateScriptName)
			)
			{
				this.PublishInformation(resourceClass, Resources.FileNotFound, currentStep, " " + StartUpPath + "\\SqlScripts\\" + postUpdateScriptName);
				retVal = false;
			}

			return retVal;
		}

		protected abstract void InternalUpdate(ITellaLinConnection connection, ref int currentStep);
		
		/// <summary>
		/// An exception from any later step propagates, so CommitUpdate is not called. The counter
		/// advances even without scripts: the pre step makes it 1, InternalUpdate may add its own
		/// steps, and the post step adds one more.
		/// </summary>
		public void DoUpdate(ITellaLinConnection connection)
		{
			int currentStep = 0;
			if(!this.CheckPreRequisites(connection, currentStep))
			{
				throw new UpdatePreRequisitesException();
			}

			BeginUpdate(connection);

			// Each script runs with its own mapper, which is disposed before the next phase
			// begins.
			using(ObjectMapper mapper = this.CreateMapper(connection))
			{
				executeUpdateSQL(connection.TpDatabaseType, mapper.Persister as INativePersister, ref currentStep);
			}

			InternalUpdate(connection, ref currentStep);

			using(ObjectMapper mapper = this.CreateMapper(connection))
			{
				executePostSQL(connection.TpDatabaseType, mapper.Persister as INativePersister, ref currentStep);
			}

			CommitUpdate(connection);
		}

		protected abstract void BeginUpdate(ITellaLinConnection connection);
		protected abstract void CommitUpdate(ITellaLinConnection connection);

		/// <summary>
		/// Matches the two increments made by the pre and post script steps; increments made in
		/// InternalUpdate are not counted unless a subclass overrides this.
		/// </summary>
		public virtual int UpdateSteps
		{
			get
			{
				return 2;
			}
		}

		#endregion

		/// <summary>
		/// Directory holding the assembly of the concrete update class, taken from its CodeBase
		/// URI; script paths append SqlScripts and the file name to it.
		/// </summary>
		private string StartUpPath
		{
			get
			{
				Uri uri   = new Uri(Path.GetDirectoryName(new Uri(this.GetType().Assembly.CodeBase).LocalPath));
				return uri.LocalPath;
			}
		}

		private void ExecuteSql(string file, INativePersister database)
		{
			// The reader's underlying stream is handed to SqlFile, which runs the statements
			// against the native persister.
			SqlFile sqlFile = new SqlFile(new StreamReader(file, Encoding.Unicode).BaseStream);
			sqlFile.ExecuteScript(database, new SqlFileFailed(this.LogSqlScriptFile));
		}

		/// <summary>
		/// Failure callback: logs the failing SQL text and sets continueExecution to false, asking
		/// SqlFile to stop the script.
		/// </summary>
		private void LogSqlScriptFile(string sql, SqlCoreException exception, out bool continueExecution)
		{
			Factory.TechLogService.LogError(this.GetType(), sql);
			continueExecution = false;
		}

		private void executeUpdateSQL(TpDatabaseType dbType, INativePersister database, ref int currentStep)
		{
			// Incremented before the null check, so step numbering is the same whether or not a
			// script exists.
			currentStep++;
			string updateScriptName = GetPreSqlScript(dbType);
			if(updateScriptName == null)
			{
				return;
			}

			this.PublishInformation(resourceClass, Resources.ExecuteUpdateScript, currentStep);
			ExecuteSql(StartUpPath+"\\SqlScripts\\" + updateScriptName, database);
		}

		private void executePostSQL(TpDatabaseType dbType, INativePersister database, ref int currentStep)
		{
			currentStep++;
			string updateScriptName = GetPostSqlScript(dbType);
			if(updateScriptName == null)
			{
				return;
			}

			this.PublishInformation(resourceClass, Resources.ExecuteUpdatePostScript, currentStep);
			ExecuteSql(StartUpPath+"\\SqlScripts\\" + updateScriptName, database);
		}

		/// <summary>
		/// Writes an AppVersion row for key Tp stamped with the current local time, then sets both
		/// the logical and the physical version on the connection.
		/// </summary>
		protected void SetVersion(ITellaLinConnection connection, string version)
		{
			// Save Version to Database
			AppVersion appVersion = new AppVersion();
			appVersion.AppKey = "Tp";
			appVersion.InstallDate = System.DateTime.Now;
			appVersion.IsInconsistent = false;
			appVersion.Version = TruncVersion(version);
			using(ObjectMapper mapper = new ObjectMapper(new PrilaVia.Data.Util.UniversalFactory(), this.GetPersister(connection), Transactions.Manual))
			{
				mapper.FlatSave(appVersion);
			}
			connection.DatabaseVersion = connection.PhysicalDatabaseVersion = ParseVersion(version);
		}

		protected void PublishInformation(object caller, Enum information, int step, params string[] args)
		{
			// Does nothing when no handler is subscribed, which avoids invoking a null delegate.
			if(this.information != null)
			{ 
				this.information(caller, information, step, args);
			}
		}
	}
}
