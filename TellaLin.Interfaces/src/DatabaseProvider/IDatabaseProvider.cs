/*
 * Declares the database service contract. CreateConnection is the one member that produces a
 * connection, and every other member takes one: availability and validity checks, version lookup,
 * creation, pre-filling with country holiday definitions, logical transactions and integrity
 * checks.
 */
using System.Collections.Generic;

using PrilaVia.Data.Repository;
using PrilaVia.Model.PublicHolidays;

using TellaLin.Dao;
using TellaLin.Dao.Core;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.DatabaseProvider {
	public interface IDatabaseProvider : ITellaLinService {
		/// <summary>
		/// Both checks return void, so a failed check can reach the caller only as an exception or
		/// through the connection.
		/// </summary>
		void IsDatabaseAvailable(ITellaLinConnection connection);
		void IsDatabaseValid(ITellaLinConnection connection);

		double GetDatabaseVersion(ITellaLinConnection connection);

		ITellaLinConnection CreateConnection();

		void CreateDatabase(ITellaLinConnection connection);
		void PreFillDatabase(ITellaLinConnection connection, List<ICountry> holidayDefinitions);

		void BeginLogicalTransaction(ITellaLinConnection connection);
		void CommitLogicalTransaction(ITellaLinConnection connection);

		List<IntegrityInfo> CheckDatabaseIntegrity(ITellaLinConnection connection);

		IAppVersion GetAppVersion(ITellaLinConnection connection, string applicationKey);
	}
}
