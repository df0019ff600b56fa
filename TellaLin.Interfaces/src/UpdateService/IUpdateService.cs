using System;

using TellaLin.Dao;

namespace TellaLin.Interfaces {
	/// <summary>
	/// Reports a step of an update: what happens (a key to show localized) and its arguments.
	/// </summary>
	public delegate void UpdateInformDelegate(object caller, Enum information, int step, params string[] args);

	/// <summary>
	/// An update of a database to a newer version.
	/// </summary>
	public interface IUpdateService {
		/// <summary>Reports each step of the update.</summary>
		event UpdateInformDelegate OnInformation;
		/// <summary>True when the database's version is the one this update starts from.</summary>
		bool CheckUpdateVersion(ITellaLinConnection connection);
		/// <summary>Updates the database.</summary>
		void DoUpdate(ITellaLinConnection connection);
		/// <summary>How many steps the update reports.</summary>
		int UpdateSteps { get; }
	}
}
