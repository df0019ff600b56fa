using System;

namespace TellaLin.Dao.Core
{
	/// <summary>
	/// An object stored with an identity of its own.
	/// </summary>
	public interface IEntity
	{
		/// <summary>The unique id.</summary>
		Guid Id { get; set; }
		/// <summary>True until the object has been stored.</summary>
		bool IsNew { get; set; }
	}

	/// <summary>
	/// An entity that records who created and last changed it, and when.
	/// </summary>
	public interface IAuditEntity : IEntity
	{
		/// <summary>The user who created the entity.</summary>
		Guid CreatedBy { get; set; }
		/// <summary>When the entity was created.</summary>
		DateTime Created { get; set; }
		/// <summary>The user who changed the entity last.</summary>
		Guid LastUpdateBy { get; set; }
		/// <summary>When the entity was changed last.</summary>
		DateTime LastUpdate { get; set; }
	}

	/// <summary>
	/// The version of an application stored in a database.
	/// </summary>
	public interface IAppVersion
	{
	}

	/// <summary>
	/// Base of every data object that travels between the services and their callers.
	/// </summary>
	[Serializable]
	public class EntityStub : IAuditEntity
	{
		/// <summary>Creates a new entity with a new id.</summary>
		public EntityStub()
		{
			this.Id = Guid.NewGuid();
			this.IsNew = true;
		}

		#region IAuditEntity Members

		/// <summary>The unique id.</summary>
		public Guid Id { get; set; }
		/// <summary>True until the object has been stored.</summary>
		public bool IsNew { get; set; }
		/// <summary>The user who created the entity.</summary>
		public Guid CreatedBy { get; set; }
		/// <summary>When the entity was created.</summary>
		public DateTime Created { get; set; }
		/// <summary>The user who changed the entity last.</summary>
		public Guid LastUpdateBy { get; set; }
		/// <summary>When the entity was changed last.</summary>
		public DateTime LastUpdate { get; set; }

		#endregion
	}

	/// <summary>
	/// The version of an application stored in a database.
	/// </summary>
	[Serializable]
	public class AppVersionStub : EntityStub, IAppVersion
	{
		/// <summary>The application's key.</summary>
		public string AppKey { get; set; }
		/// <summary>When the version was installed.</summary>
		public DateTime InstallDate { get; set; }
		/// <summary>True when the update to this version did not finish.</summary>
		public bool IsInconsistent { get; set; }
		/// <summary>The version, as "1.90".</summary>
		public string Version { get; set; }
	}

	/// <summary>
	/// The row of the application version table that a database update writes.
	/// </summary>
	[Serializable]
	public class AppVersion : AppVersionStub
	{
	}
}
