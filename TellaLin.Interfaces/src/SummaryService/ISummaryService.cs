/*
 * Declares a contract for per-user summaries keyed by user Guid plus month and year integers, each
 * call running through the caller's connection. Besides create, load, calculate, save, delete and
 * search, it covers summary locking per user and a daily breakdown over a from/to date range.
 */
using System;
using System.Collections.Generic;

using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.SummaryService {
	public interface ISummaryService : ITellaLinService {
		List<IDailyBasedSummary> LoadDailySummary(ITellaLinConnection connection, Guid userId, DateTime fromDate, DateTime toDate);
		ISummary CreateSummary(ITellaLinConnection connection, Guid userId, int month, int year);
		ISummary LoadSummary(ITellaLinConnection connection, Guid userId, int month, int year);
		void CalculateSummary(ITellaLinConnection connection, Guid userId, int month, int year);
		SummaryResult SaveSummary(ITellaLinConnection connection, ISummary current);
		void DeleteSummary(ITellaLinConnection connection, Guid userId, int month, int year);
		/// <summary>
		/// Gives both Guids back through out parameters rather than a return value, so callers
		/// declare two Guid variables to receive them.
		/// </summary>
		void GetCountryInformation(ITellaLinConnection connection, Guid userId, DateTime currentDate, out Guid country, out Guid district);
		DateTime? DeleteForecastSummaries(ITellaLinConnection connection, Guid userId);
		List<DateTime> GetSummaryLocking(ITellaLinConnection connection, Guid userId, out DateTime? lockedUpTo);
		void SetSummaryLocking(ITellaLinConnection connection, Guid userId, DateTime lockUpTo);
		bool IsSummaryLocked(ITellaLinConnection connection, Guid userId, int month, int year);
		List<ISummary> SearchSummaries(ITellaLinConnection connection, ISummarySearch searchCriteria);
	}
}
