/*
 * Picks, for each call, either the wrapped local user service or a web-service proxy, using
 * UseWebService on the connection. Remote calls drop the connection and send user objects or
 * search criteria cloned into UserStub or UserSearchStub. Search results are copied straight into
 * new lists. GetLogonName always asks the local service. On the remote path, GetCurrentUser builds
 * the user from that local logon name through Facade.Factory.UserService.
 */
#region

using System;
using System.Collections.Generic;
using PrilaVia.Utils;
using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;
using TellaLin.Interfaces.UserService;
using TellaLin.WebServicesClient.Generic;
using UserService = TellaLin.WebServicesClient.Generic.UserService;

#endregion

namespace TellaLin.WebServicesClient
{
  [Serializable]
  public class UserServiceSwitch : RemoteServiceBase<UserService, IUserService>, IUserService, ITellaLinService
  {
    #region c'tor

    /// <summary>
    /// impl is the local side reached through Service, and GetLogonName uses it for every
    /// connection.
    /// </summary>
    public UserServiceSwitch(IUserService impl)
      : base(impl)
    {
    }

    #endregion

    #region IUserService Members

    #region Invalidate

    public void InvalidateUser(ITellaLinConnection connection, Guid userId)
    {
      if (UseWebService(connection))
        WebService(connection).InvalidateUser(userId);
      else
        Service.InvalidateUser(connection, userId);
    }

    #endregion

    /// <summary>
    /// The proxy is not asked for the current user directly. The logon name is read locally first,
    /// then turned into a user id and loaded, which takes two calls on the factory's user service
    /// with the same connection.
    /// </summary>
    public IUser GetCurrentUser(ITellaLinConnection connection)
    {
      if (UseWebService(connection))
      {
        var userService = Facade.Factory.UserService;

        var logonName = GetLogonName(connection);
        var evalUserId = userService.EvaluateUserId(connection, logonName);
        return userService.LoadUser(connection, evalUserId);
      }
      else
        return Service.GetCurrentUser(connection);
    }

    #region Save/Create/Copy/Load

    public IUser CreateUser(ITellaLinConnection connection, string logonName)
    {
      if (UseWebService(connection))
        return WebService(connection).CreateUser(logonName);
      else
        return Service.CreateUser(connection, logonName);
    }

    public IUser CopyUser(ITellaLinConnection connection, Guid id)
    {
      if (UseWebService(connection))
        return WebService(connection).CopyUser(id);
      else
        return Service.CopyUser(connection, id);
    }

    public bool UserExists(ITellaLinConnection connection, string logonName)
    {
      if (UseWebService(connection))
        return WebService(connection).UserExists(logonName);
      else
        return Service.UserExists(connection, logonName);
    }

    public IUser SaveUser(ITellaLinConnection connection, IUser user)
    {
      if (UseWebService(connection))
      {
        // The proxy takes UserStub, so the user is cloned before saving; the returned user comes
        // from the proxy.
        var obj = ObjectHelper.Clone<UserStub, IUser>(user);

        return WebService(connection).SaveUser(obj);
      }
      else
        return Service.SaveUser(connection, user);
    }

    public IUser LoadUser(ITellaLinConnection connection, Guid userId)
    {
      if (UseWebService(connection))
        return WebService(connection).LoadUser(userId);
      else
        return Service.LoadUser(connection, userId);
    }

    public Guid EvaluateUserId(ITellaLinConnection connection, string logonName)
    {
      if (UseWebService(connection))
        return WebService(connection).EvaluateUserId(logonName);
      else
        return Service.EvaluateUserId(connection, logonName);
    }

    #endregion

    #region Deletion

    public void DeleteUser(ITellaLinConnection connection, Guid deleteUser, DeleteMode deleteMode)
    {
      if (UseWebService(connection))
        WebService(connection).DeleteUser(deleteUser, deleteMode);
      else
        Service.DeleteUser(connection, deleteUser, deleteMode);
    }

    #endregion

    #region Search/Filtering

    public List<IUser> SearchUsers(ITellaLinConnection connection, IUserSearch searchCriteria)
    {
      if (UseWebService(connection))
      {
        var obj = ObjectHelper.Clone<UserSearchStub, IUserSearch>(searchCriteria);

        // No ListAdapter is used here: the List constructor takes the proxy's result as it is, so
        // its elements must already be IUser.
        return new List<IUser>(WebService(connection).SearchUsers(obj));
      }
      else
        return Service.SearchUsers(connection, searchCriteria);
    }

    public List<IUser> SearchAuthorizedUsers(ITellaLinConnection connection, IUserSearch searchCriteria)
    {
      if (UseWebService(connection))
      {
        var obj = ObjectHelper.Clone<UserSearchStub, IUserSearch>(searchCriteria);

        return new List<IUser>(WebService(connection).SearchAuthorizedUsers(obj));
      }
      else
        return Service.SearchAuthorizedUsers(connection, searchCriteria);
    }

    public List<IUserLogonView> GetAllAuthorizedUserLogons(ITellaLinConnection connection)
    {
      // This follows the same pattern as the searches: the proxy's result fills a new list without
      // an adapter.
      if (UseWebService(connection))
        return new List<IUserLogonView>(WebService(connection).GetAllAuthorizedUserLogons());
      else
        return Service.GetAllAuthorizedUserLogons(connection);
    }

    #endregion

    #region Additional Methods

    public string GetLogonName(ITellaLinConnection connection)
    {
      // There is no remote branch: the logon name always comes from the local service, whatever
      // the connection, and GetCurrentUser relies on this.
      return Service.GetLogonName(connection);
    }

    #endregion

    #endregion
  }
}
