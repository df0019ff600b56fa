/*
 * Declares one cache call that drops a user's cached summaries for a month and year.
 */
using System;

using TellaLin.Dao;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.SummaryService {
	public interface ISummaryServiceCache : ITellaLinService {
		void RemoveSummariesFromCache(Guid userId, int month, int year, bool includingTheCurrent);
	}
}
