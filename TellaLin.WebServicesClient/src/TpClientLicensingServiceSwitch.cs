/*
 * Dispatches each licensing call by switching on GetConnectionType. Local goes to the wrapped
 * service with the connection, WebService goes to the proxy for that connection without it, and
 * any other value throws ArgumentOutOfRangeException. On the remote path, Guid lists are sent as
 * arrays, user search criteria are cloned into UserSearchStub, and returned results are copied
 * into lists through ListAdapter. None of these calls touches a cache.
 */
#region

using System;
using System.Collections.Generic;
using PrilaVia.Data.Util;
using PrilaVia.Utils;
using TellaLin.Dao;
using TellaLin.Dao.Licensing;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;
using TellaLin.Interfaces.LicensingService;
using TellaLin.WebServicesClient.Generic;
using TpClientLicensingService = TellaLin.WebServicesClient.Generic.TpClientLicensingService;

#endregion

namespace TellaLin.WebServicesClient
{
  [Serializable]
  public class TpClientLicensingServiceSwitch : RemoteServiceBase<TpClientLicensingService, ILicensingService>, ILicensingService, ITellaLinService
  {
    #region c'tor

    /// <summary>
    /// impl becomes the local side that the Local cases reach through Service.
    /// </summary>
    public TpClientLicensingServiceSwitch(ILicensingService impl)
      : base(impl)
    {
    }

    #endregion

    #region ILicensingService Members

    #region License Check

    public LicensingState GetLicensingState(ITellaLinConnection connection, Guid userId, out int daysLeft)
    {
      // daysLeft is set by whichever branch runs; the default case throws, so the method never
      // returns with it unset.
      switch (GetConnectionType(connection))
      {
        case ConnectionType.Local:
          return Service.GetLicensingState(connection, userId, out daysLeft);

        case ConnectionType.WebService:
          // The proxy's out parameter is handed straight through as daysLeft.
          return WebService(connection).GetLicensingState(userId, out daysLeft);

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    #endregion

    #region License management

    public IApplicationLicense AddApplicationLicense(ITellaLinConnection connection, String licensedFor, String licenseCode)
    {
      switch (GetConnectionType(connection))
      {
        case ConnectionType.Local:
          return Service.AddApplicationLicense(connection, licensedFor, licenseCode);

        case ConnectionType.WebService:
          return WebService(connection).AddApplicationLicense(licensedFor, licenseCode);

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    public void RemoveApplicationLicense(ITellaLinConnection connection, Guid applicationLicenseId)
    {
      // Each case needs its own break, because C# does not let a non-empty case fall through into
      // the next.
      switch (GetConnectionType(connection))
      {
        case ConnectionType.Local:
          Service.RemoveApplicationLicense(connection, applicationLicenseId);
          break;

        case ConnectionType.WebService:
          WebService(connection).RemoveApplicationLicense(applicationLicenseId);
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    public void RegisterUsers(ITellaLinConnection connection, List<Guid> userIds)
    {
      switch (GetConnectionType(connection))
      {
        case ConnectionType.Local:
          Service.RegisterUsers(connection, userIds);
          break;

        case ConnectionType.WebService:
          // The proxy takes an array, so the list is copied with ToArray; a null list throws here
          // before any call is made.
          WebService(connection).RegisterUsers(userIds.ToArray());
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    public void UnregisterUsers(ITellaLinConnection connection, List<Guid> userIds)
    {
      switch (GetConnectionType(connection))
      {
        case ConnectionType.Local:
          Service.UnregisterUsers(connection, userIds);
          break;

        case ConnectionType.WebService:
          WebService(connection).UnregisterUsers(userIds.ToArray());
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    #endregion

    #region Searching

    public List<IApplicationLicense> GetApplicationLicenses(ITellaLinConnection connection)
    {
      switch (GetConnectionType(connection))
      {
        case ConnectionType.Local:
          return Service.GetApplicationLicenses(connection);

        case ConnectionType.WebService:
          {
            var res = WebService(connection).GetApplicationLicenses();
            // ListAdapter presents the proxy's result as IApplicationLicense items so it can fill
            // a new List of the interface type.
            var adapter = new ListAdapter<IApplicationLicense>(res);

            return new List<IApplicationLicense>(adapter);
          }

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    public List<IUserLicense> SearchUserLicenses(ITellaLinConnection connection, IUserSearch search)
    {
      switch (GetConnectionType(connection))
      {
        case ConnectionType.Local:
          return Service.SearchUserLicenses(connection, search);

        case ConnectionType.WebService:
          {
            // The criteria are cloned into UserSearchStub because the proxy takes the stub type;
            // the result is then wrapped and copied in one step.
            var obj = ObjectHelper.Clone<UserSearchStub, IUserSearch>(search);

            var res = WebService(connection).SearchUserLicenses(obj);

            return new List<IUserLicense>(new ListAdapter<IUserLicense>(res));
          }

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    #endregion

    #endregion
  }
}
