/*
 * Declares a contract for stored time-entry filters: save, load by Guid, search, update and
 * delete, each through the caller's connection. BatchFilterUpdate takes the filters to update and
 * the Guids to delete in a single call.
 */
using System;
using System.Collections.Generic;

using TellaLin.Dao;
using TellaLin.Dao.TimeEntries;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.TimeEntryFilterService {
	public interface ITimeEntryFilterService : ITellaLinService {
		ITimeEntryFilter SaveTimeEntryFilter(ITellaLinConnection connection, ITimeEntryFilter timeEntryFilter);
		ITimeEntryFilter LoadTimeEntryFilter(ITellaLinConnection connection, Guid timeEntrySearchId);
		List<ITimeEntryFilter> SearchTimeEntryFilters(ITellaLinConnection connection, ITimeEntryFilterSearch searchFilterCriteria);
		void DeleteTimeEntryFilter(ITellaLinConnection connection, Guid filterId);
		ITimeEntryFilter UpdateTimeEntryFilter(ITellaLinConnection connection, ITimeEntryFilter filter);
		void BatchFilterUpdate(ITellaLinConnection connection, List<ITimeEntryFilter> toUpdate, List<Guid> toDelete);
	}
}
