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

		/// <summary>Deletes the stored licence.</summary>
		public void RemoveApplicationLicense(ITellaLinConnection connection, Guid applicationLicenseId)
		{
			Run(connection, "DELETE FROM TP_LICENSES WHERE ID = @p01", applicationLicenseId);
		}

		/// <summary>Takes the users' registration under the stored licence.</summary>
		public void UnregisterUsers(ITellaLinConnection connection, List<Guid> userIds)
		{
			foreach (Guid userId in userIds)
				Run(connection, "DELETE FROM TP_USER_LICENSES WHERE [USER] = @p01", userId);
		}

		/// <summary>One licence (its id) for each stored licence.</summary>
		public List<IApplicationLicense> GetApplicationLicenses(ITellaLinConnection connection)
		{
			List<IApplicationLicense> licences = new List<IApplicationLicense>();
			foreach (DataRow row in Query(connection, "SELECT ID FROM TP_LICENSES").Rows)
			{
				ApplicationLicenseStub licence = new ApplicationLicenseStub();
				licence.Id = Value<Guid>(row, "ID");
				licence.IsNew = false;
				licences.Add(licence);
			}
			return licences;
		}

		/// <summary>One user licence (the user's id) for each registered user with the searched logon name (case ignored); every one when it is null.</summary>
		public List<IUserLicense> SearchUserLicenses(ITellaLinConnection connection, IUserSearch search)
		{
			string logonName = search != null ? search.LogonName : null;
			List<IUserLicense> licences = new List<IUserLicense>();
			foreach (DataRow row in Query(connection, "SELECT l.[USER] FROM TP_USER_LICENSES l INNER JOIN TP_ANWENDER u ON u.ID = l.[USER] WHERE @p01 IS NULL OR lower(u.LOGON) = lower(@p01) ORDER BY u.LOGON", logonName).Rows)
			{
				UserLicenseStub licence = new UserLicenseStub();
				licence.Id = Value<Guid>(row, "USER");
				licence.IsNew = false;
				licences.Add(licence);
			}
			return licences;
		}
	}
}
