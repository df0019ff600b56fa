/*
 * Declares user management that takes a connection: creating, copying, saving, loading and
 * deleting users, checking existence and resolving ids by logon name, searching all users or only
 * authorized ones, and reading the current user and logon name.
 */
using System;
using System.Collections.Generic;

using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.UserService {
	public interface IUserService : ITellaLinService {
		void InvalidateUser(ITellaLinConnection connection, Guid userId);
		/// <summary>
		/// Like GetLogonName, this takes only a connection and no user id or name.
		/// </summary>
		IUser GetCurrentUser(ITellaLinConnection connection);
		IUser CreateUser(ITellaLinConnection connection, string logonName);
		IUser CopyUser(ITellaLinConnection connection, Guid id);
		bool UserExists(ITellaLinConnection connection, string logonName);
		IUser SaveUser(ITellaLinConnection connection, IUser user);
		IUser LoadUser(ITellaLinConnection connection, Guid userId);
		Guid EvaluateUserId(ITellaLinConnection connection, string logonName);
		/// <summary>
		/// The DeleteMode argument selects how the user is deleted.
		/// </summary>
		void DeleteUser(ITellaLinConnection connection, Guid deleteUser, DeleteMode deleteMode);
		List<IUser> SearchUsers(ITellaLinConnection connection, IUserSearch searchCriteria);
		List<IUser> SearchAuthorizedUsers(ITellaLinConnection connection, IUserSearch searchCriteria);
		List<IUserLogonView> GetAllAuthorizedUserLogons(ITellaLinConnection connection);
		string GetLogonName(ITellaLinConnection connection);
	}
}
