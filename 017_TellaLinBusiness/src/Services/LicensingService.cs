using System;
using System.Collections.Generic;
using System.Data;
using TellaLin.Dao;
using TellaLin.Dao.Licensing;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;
using TellaLin.Interfaces.LicensingService;

namespace TellaLin.Business
{
	/// <summary>
	/// The local licensing service: reads the licences stored in the database. With none the
	/// state is Demo. No licence code is accepted here, so none can be added.
	/// </summary>
	public class LicensingService : BusinessServiceBase, ILicensingService
	{
		/// <summary>
		/// Demo without a licence; CentralExpired when every stored licence has run out; else
		/// CentralLicensed with the days left of the longest one, or NewUser for a user not yet
		/// registered under it.
		/// </summary>
		public LicensingState GetLicensingState(ITellaLinConnection connection, Guid userId, out int daysLeft)
		{
			daysLeft = 0;
			DataTable licences = Query(connection, "SELECT VALID_UNTIL FROM TP_LICENSES");
			if (licences.Rows.Count == 0)
				return LicensingState.Demo;
			DateTime validUntil = DateTime.MinValue;
			foreach (DataRow row in licences.Rows)
			{
				DateTime until = Value<DateTime>(row, "VALID_UNTIL");
				if (until > validUntil)
					validUntil = until;
			}
			if (validUntil < DateTime.Today)
				return LicensingState.CentralExpired;
			daysLeft = (validUntil.Date - DateTime.Today).Days;
			if (Query(connection, "SELECT [USER] FROM TP_USER_LICENSES WHERE [USER] = @p01", userId).Rows.Count == 0)
				return LicensingState.NewUser;
			return LicensingState.CentralLicensed;
		}

		/// <summary>Registers the users under the stored licence.</summary>
		public void RegisterUsers(ITellaLinConnection connection, List<Guid> userIds)
		{
			foreach (Guid userId in userIds)
			{
				if (Query(connection, "SELECT [USER] FROM TP_USER_LICENSES WHERE [USER] = @p01", userId).Rows.Count == 0)
					Run(connection, "INSERT INTO TP_USER_LICENSES ([USER]) VALUES (@p01)", userId);
			}
		}

		/// <summary>Refuses every licence code.</summary>
		public IApplicationLicense AddApplicationLicense(ITellaLinConnection connection, string licensedFor, string licenseCode)
		{
			throw new ApplicationLicenseException();
		}

		#region Members nothing in the project calls

		public void RemoveApplicationLicense(ITellaLinConnection connection, Guid applicationLicenseId)
		{
			throw new MethodNotAvailableException("RemoveApplicationLicense", "Connection", connection.ConnectionString);
		}

		public void UnregisterUsers(ITellaLinConnection connection, List<Guid> userIds)
		{
			throw new MethodNotAvailableException("UnregisterUsers", "Connection", connection.ConnectionString);
		}

		public List<IApplicationLicense> GetApplicationLicenses(ITellaLinConnection connection)
		{
			throw new MethodNotAvailableException("GetApplicationLicenses", "Connection", connection.ConnectionString);
		}

		public List<IUserLicense> SearchUserLicenses(ITellaLinConnection connection, IUserSearch search)
		{
			throw new MethodNotAvailableException("SearchUserLicenses", "Connection", connection.ConnectionString);
		}

		#endregion
	}
}
