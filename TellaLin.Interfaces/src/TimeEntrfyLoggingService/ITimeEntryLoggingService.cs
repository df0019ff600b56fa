/*
 * Declares live time logging for a user: start work logging with a project and task text, or start
 * break logging, then commit, end or cancel it. It also reads the logging state and loads or saves
 * the active entry.
 */
using System;

using TellaLin.Dao;
using TellaLin.Dao.Enums;
using TellaLin.Dao.TimeEntries;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.TimeEntrfyLoggingService {
	public interface ITimeEntryLoggingService : ITellaLinService {
		TimeEntryLoggingState GetUserLoggingState(ITellaLinConnection connection, Guid userId);
		/// <summary>
		/// This is the one member here that takes no connection, only the given active entry.
		/// </summary>
		TimeEntryLoggingState GetTimeEntryLoggingState(IActiveTimeEntry timeEntry);
		void StartWorkTimeLogging(ITellaLinConnection connection, Guid userId, Guid projectId, string taskDescription);
		void StartBreakTimeLogging(ITellaLinConnection connection, Guid userId);
		void CommitLogging(ITellaLinConnection connection, Guid userId);
		void EndLogging(ITellaLinConnection connection, Guid userId);
		void CancelLogging(ITellaLinConnection connection, Guid userId);
		IActiveTimeEntry LoadActiveTimeEntry(ITellaLinConnection connection, Guid userId);
		IActiveTimeEntry SaveActiveTimeEntry(ITellaLinConnection connection, IActiveTimeEntry timeEntry);
	}
}
