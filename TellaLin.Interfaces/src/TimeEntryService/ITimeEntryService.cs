/*
 * Declares time entry operations that take a connection: creating, calculating, validating,
 * saving, loading, copying, marking and deleting entries, either singly or as a series, plus
 * searches and range queries.
 */
using System;
using System.Collections.Generic;

using TellaLin.Dao;
using TellaLin.Dao.TimeEntries;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.TimeEntryService {
	public interface ITimeEntryService : ITellaLinService {
		ITimeEntry CalcWorktime(ITellaLinConnection connection, ITimeEntry timeEntry);
		ITimeEntry SaveTimeEntry(ITellaLinConnection connection, ITimeEntry timeEntry);
		/// <summary>
		/// The two SaveTimeEntry overloads differ only by calculateSummary, so the caller chooses
		/// whether saving also calculates the summary.
		/// </summary>
		ITimeEntry SaveTimeEntry(ITellaLinConnection connection, ITimeEntry timeEntry, bool calculateSummary);
		void SaveTimeEntrySeries(ITellaLinConnection connection, ITimeEntry entry);
		ITimeEntry CreateNewTimeEntry(ITellaLinConnection connection, Guid userId, DateTime baseDate);
		ITimeEntry LoadTimeEntry(ITellaLinConnection connection, Guid timeEntryId);
		void DeleteTimeEntry(ITellaLinConnection connection, Guid timeEntryId);
		List<ITimeEntry> SearchTimeEntries(ITellaLinConnection connection, ITimeEntryFilter filterCriteria);
		/// <summary>
		/// GetTimeEntryRange is overloaded. This form returns projections for a filter, while the
		/// later one reports a user's first and last entry dates through out values.
		/// </summary>
		List<ITimeEntryRangeProjection> GetTimeEntryRange(ITellaLinConnection connection, ITimeEntryFilter filterCriteria);
		void DeleteTimeEntries(ITellaLinConnection connection, List<Guid> items);
		void ValidateTimeEntry(ITellaLinConnection connection, ITimeEntry timeEntryToValidate, bool entrySeries);
		bool CheckTimeEntryOverlapping(ITellaLinConnection connection, ITimeEntry entryToCheckOverlapping);
		/// <summary>
		/// Both out values are nullable DateTime, so a caller must handle null for either bound.
		/// </summary>
		void GetTimeEntryRange(ITellaLinConnection connection, Guid userId, out DateTime? firstEntry, out DateTime? lastEntry);
		void MarkTimeEntries(ITellaLinConnection connection, List<Guid> timeEntryIds, bool paid);
		void CopyEntries(ITellaLinConnection connection, Guid userId, List<ITimeEntry> entriesToCopy, DateTime baseDate);
		List<ITimeEntryRangeProjection> GetFirstLogonTimePerUser(ITellaLinConnection connection, List<Guid> timeEntryIds);
	}
}
