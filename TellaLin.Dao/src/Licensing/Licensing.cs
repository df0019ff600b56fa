using System;
using TellaLin.Dao.Core;

namespace TellaLin.Dao.Licensing
{
	/// <summary>
	/// The state of a user's licence.
	/// </summary>
	public enum LicensingState
	{
		Demo,
		Trial,
		Valid,
		CentralLicensed,
		NewUser,
		CentralExpired,
		UserExpired,
		UserLicensed
	}

	/// <summary>
	/// A licence of the application.
	/// </summary>
	public interface IApplicationLicense
	{
	}

	/// <summary>
	/// A licence given to a user.
	/// </summary>
	public interface IUserLicense
	{
	}

	/// <summary>
	/// A licence of the application, as the services hand it on.
	/// </summary>
	[Serializable]
	public class ApplicationLicenseStub : EntityStub, IApplicationLicense
	{
	}

	/// <summary>
	/// A user's licence, as the services hand it on.
	/// </summary>
	[Serializable]
	public class UserLicenseStub : EntityStub, IUserLicense
	{
	}
}
