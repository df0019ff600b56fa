/*
 * Declares licensing operations that take a connection: reading a user's licensing state, adding
 * and removing application licenses, registering or unregistering a batch of users by id, and
 * listing or searching licenses.
 */
using System;
using System.Collections.Generic;

using TellaLin.Dao;
using TellaLin.Dao.Licensing;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.LicensingService {
	public interface ILicensingService : ITellaLinService {
		/// <summary>
		/// daysLeft is an out parameter, so it is assigned on every normal return, whatever state
		/// comes back.
		/// </summary>
		LicensingState GetLicensingState(ITellaLinConnection connection, Guid userId, out int daysLeft);

		IApplicationLicense AddApplicationLicense(ITellaLinConnection connection, string licensedFor, string licenseCode);
		void RemoveApplicationLicense(ITellaLinConnection connection, Guid applicationLicenseId);
		void RegisterUsers(ITellaLinConnection connection, List<Guid> userIds);
		void UnregisterUsers(ITellaLinConnection connection, List<Guid> userIds);
		List<IApplicationLicense> GetApplicationLicenses(ITellaLinConnection connection);
		List<IUserLicense> SearchUserLicenses(ITellaLinConnection connection, IUserSearch search);
	}
}
