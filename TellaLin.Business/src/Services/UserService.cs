using System;
using System.Collections.Generic;
using System.Data;
using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Interfaces.Core;
using TellaLin.Interfaces.UserService;

namespace TellaLin.Business
{
	/// <summary>
	/// The local user service: users stored in TP_ANWENDER. The current user is the stored user
	/// whose logon name is the operating system's user name.
	/// </summary>
	public class UserService : BusinessServiceBase, IUserService
	{
		private const string Columns = "ID, LOGON, USERNAME, PASSWORD, RIGHTS, PERCENT_DRIVINGTIME, ANNUAL_VACATION, SELFEMPLOYED, MAX_OVERTIME, OVERTIME_KEY, REMAIN_LEAVE_AS_DAYS, PREV_OVERTIME, SICK_AS_DAYS, BEGIN_WORK, DEFAULT_WORKMODEL, CREATED, CREATED_BY, LASTUPDATE, LASTUPDATE_BY";

		/// <summary>The operating system's user name.</summary>
		public string GetLogonName(ITellaLinConnection connection)
		{
			return Environment.UserName;
		}

		/// <summary>The stored user with the operating system's user name; null when none is stored.</summary>
		public IUser GetCurrentUser(ITellaLinConnection connection)
		{
			UserSearchStub search = new UserSearchStub();
			search.LogonName = this.GetLogonName(connection);
			List<IUser> users = this.SearchUsers(connection, search);
			return users.Count > 0 ? users[0] : null;
		}

		/// <summary>A new user with the logon name and the default values of a user; not stored yet.</summary>
		public IUser CreateUser(ITellaLinConnection connection, string logonName)
		{
			UserStub user = new UserStub();
			user.LogonName = logonName;
			user.UserName = logonName;
			user.Rights = UserRights.TimeAdmin;
			user.DefaultAnnualVacation = 30;
			user.DefaultBeginOfWork = DateTime.MinValue.AddHours(8);
			user.Employed = true;
			((IUser)user).DefaultWorkModel = Factory.WorkModelService.CreateWorkModel(DateTime.MinValue, user.DefaultBeginOfWork.TimeOfDay);
			return user;
		}

		/// <summary>Stores the user, with its work models.</summary>
		public IUser SaveUser(ITellaLinConnection connection, IUser user)
		{
			List<IWorkModel> models = new List<IWorkModel>();
			if (user.WorkModels != null)
				models.AddRange(user.WorkModels);
			if (user.DefaultWorkModel != null && !models.Contains(user.DefaultWorkModel))
				models.Add(user.DefaultWorkModel);
			foreach (IWorkModel model in models)
				Factory.WorkModelService.SaveWorkModel(connection, model);

			bool exists = Query(connection, "SELECT ID FROM TP_ANWENDER WHERE ID = @p01", user.Id).Rows.Count > 0;
			if (!exists)
			{
				user.Created = DateTime.Now;
				user.CreatedBy = connection.CurrentUserId != Guid.Empty ? connection.CurrentUserId : user.Id;
				Run(connection, "INSERT INTO TP_ANWENDER (ID, CREATED, CREATED_BY) VALUES (@p01, @p02, @p03)", user.Id, user.Created, user.CreatedBy);
			}
			user.LastUpdate = DateTime.Now;
			user.LastUpdateBy = connection.CurrentUserId != Guid.Empty ? connection.CurrentUserId : user.Id;
			string overtimeKey = user.DefaultIsOvertimePaid ? "P" : user.DefaultIsOvertimeCut ? "C" : "-";
			Run(connection, "UPDATE TP_ANWENDER SET LOGON = @p01, USERNAME = @p02, PASSWORD = @p03, RIGHTS = @p04, PERCENT_DRIVINGTIME = @p05, ANNUAL_VACATION = @p06, SELFEMPLOYED = @p07, MAX_OVERTIME = @p08, OVERTIME_KEY = @p09, REMAIN_LEAVE_AS_DAYS = @p10, PREV_OVERTIME = @p11, SICK_AS_DAYS = @p12, BEGIN_WORK = @p13, DEFAULT_WORKMODEL = @p14, LASTUPDATE = @p15, LASTUPDATE_BY = @p16 WHERE ID = @p17",
				user.LogonName, user.UserName, user.Md5PassHash, (int)user.Rights, user.DefaultChargingJourneyTime, user.DefaultAnnualVacation, user.SelfEmployed,
				user.DefaultMaximumOvertime, overtimeKey, user.DefaultRemainingLeaveAsDays, user.PreviousOvertime, user.PreviousSickdays, user.DefaultBeginOfWork,
				user.DefaultWorkModel, user.LastUpdate, user.LastUpdateBy, user.Id);
			foreach (IWorkModel model in user.WorkModels ?? models)
			{
				if (Query(connection, "SELECT PROPERTY FROM TP_ANWENDER_WORKMODELLIST WHERE PARENTOBJECT = @p01 AND PROPERTY = @p02", user.Id, model.Id).Rows.Count == 0)
					Run(connection, "INSERT INTO TP_ANWENDER_WORKMODELLIST (PARENTOBJECT, PROPERTY) VALUES (@p01, @p02)", user.Id, model.Id);
			}
			user.IsNew = false;
			return user;
		}

		/// <summary>The stored user; null when none has the id.</summary>
		public IUser LoadUser(ITellaLinConnection connection, Guid userId)
		{
			DataTable table = Query(connection, "SELECT " + Columns + " FROM TP_ANWENDER WHERE ID = @p01", userId);
			return table.Rows.Count > 0 ? ToUser(connection, table.Rows[0]) : null;
		}

		/// <summary>The id of the user with the logon name; Guid.Empty when none is stored.</summary>
		public Guid EvaluateUserId(ITellaLinConnection connection, string logonName)
		{
			DataTable table = Query(connection, "SELECT ID FROM TP_ANWENDER WHERE lower(LOGON) = lower(@p01)", logonName);
			return table.Rows.Count > 0 ? Value<Guid>(table.Rows[0], "ID") : Guid.Empty;
		}

		/// <summary>The users with the searched logon name (case ignored); every user when it is null.</summary>
		public List<IUser> SearchUsers(ITellaLinConnection connection, IUserSearch searchCriteria)
		{
			DataTable table = searchCriteria == null || searchCriteria.LogonName == null
				? Query(connection, "SELECT " + Columns + " FROM TP_ANWENDER ORDER BY LOGON")
				: Query(connection, "SELECT " + Columns + " FROM TP_ANWENDER WHERE lower(LOGON) = lower(@p01) ORDER BY LOGON", searchCriteria.LogonName);
			List<IUser> users = new List<IUser>();
			foreach (DataRow row in table.Rows)
				users.Add(ToUser(connection, row));
			return users;
		}

		/// <summary>The user of the row with his linked work models and his default one, each loaded by the work model service.</summary>
		private static IUser ToUser(ITellaLinConnection connection, DataRow row)
		{
			UserStub user = new UserStub();
			user.Id = Value<Guid>(row, "ID");
			user.IsNew = false;
			user.LogonName = Value<string>(row, "LOGON");
			user.UserName = Value<string>(row, "USERNAME");
			user.Md5PassHash = Value<string>(row, "PASSWORD");
			user.Rights = Value<UserRights>(row, "RIGHTS");
			user.DefaultChargingJourneyTime = Value<double>(row, "PERCENT_DRIVINGTIME");
			user.DefaultAnnualVacation = Value<int>(row, "ANNUAL_VACATION");
			user.SelfEmployed = Value<bool>(row, "SELFEMPLOYED");
			user.Employed = !user.SelfEmployed;
			user.DefaultMaximumOvertime = Value<double>(row, "MAX_OVERTIME");
			user.DefaultIsOvertimePaid = Value<string>(row, "OVERTIME_KEY") == "P";
			user.DefaultIsOvertimeCut = Value<string>(row, "OVERTIME_KEY") == "C";
			user.DefaultRemainingLeaveAsDays = Value<double>(row, "REMAIN_LEAVE_AS_DAYS");
			user.PreviousOvertime = Value<double>(row, "PREV_OVERTIME");
			user.PreviousSickdays = Value<double>(row, "SICK_AS_DAYS");
			user.DefaultBeginOfWork = Value<DateTime>(row, "BEGIN_WORK");
			user.Created = Value<DateTime>(row, "CREATED");
			user.CreatedBy = Value<Guid>(row, "CREATED_BY");
			user.LastUpdate = Value<DateTime>(row, "LASTUPDATE");
			user.LastUpdateBy = Value<Guid>(row, "LASTUPDATE_BY");
			IUser loaded = user;
			foreach (DataRow link in Query(connection, "SELECT PROPERTY FROM TP_ANWENDER_WORKMODELLIST WHERE PARENTOBJECT = @p01", user.Id).Rows)
			{
				IWorkModel model = Factory.WorkModelService.LoadWorkModel(connection, Value<Guid>(link, "PROPERTY"));
				if (model != null)
					loaded.WorkModels.Add(model);
			}
			Guid defaultId = Value<Guid>(row, "DEFAULT_WORKMODEL");
			loaded.DefaultWorkModel = loaded.WorkModels.Find(delegate(IWorkModel model) { return model.Id == defaultId; });
			if (loaded.DefaultWorkModel == null && defaultId != Guid.Empty)
				loaded.DefaultWorkModel = Factory.WorkModelService.LoadWorkModel(connection, defaultId);
			return user;
		}

		/// <summary>True when a user with the logon name (case ignored) is stored.</summary>
		public bool UserExists(ITellaLinConnection connection, string logonName)
		{
			return this.EvaluateUserId(connection, logonName) != Guid.Empty;
		}

		/// <summary>The users the search finds (see SearchUsers) that have at least the right to view.</summary>
		public List<IUser> SearchAuthorizedUsers(ITellaLinConnection connection, IUserSearch searchCriteria)
		{
			List<IUser> users = this.SearchUsers(connection, searchCriteria);
			users.RemoveAll(delegate(IUser user) { return (int)user.Rights < (int)UserRights.View; });
			return users;
		}

		/// <summary>One logon (the user's id) for each user with at least the right to view.</summary>
		public List<IUserLogonView> GetAllAuthorizedUserLogons(ITellaLinConnection connection)
		{
			List<IUserLogonView> logons = new List<IUserLogonView>();
			foreach (IUser user in this.SearchAuthorizedUsers(connection, null))
			{
				UserLogonViewStub logon = new UserLogonViewStub();
				logon.Id = user.Id;
				logon.IsNew = false;
				logons.Add(logon);
			}
			return logons;
		}

		/// <summary>Takes every right from the user; his entries stay.</summary>
		public void InvalidateUser(ITellaLinConnection connection, Guid userId)
		{
			Run(connection, "UPDATE TP_ANWENDER SET RIGHTS = @p01 WHERE ID = @p02", UserRights.None, userId);
		}

		/// <summary>The stored user as a new user with a new id; not stored yet.</summary>
		public IUser CopyUser(ITellaLinConnection connection, Guid id)
		{
			IUser copy = this.LoadUser(connection, id);
			copy.Id = Guid.NewGuid();
			copy.IsNew = true;
			return copy;
		}

		/// <summary>Deletes the user and his links to work models; with UserAndEntries also his time entries, active entry and summaries.</summary>
		public void DeleteUser(ITellaLinConnection connection, Guid deleteUser, DeleteMode deleteMode)
		{
			if (deleteMode == DeleteMode.UserAndEntries)
			{
				Run(connection, "DELETE FROM TP_ENTRIES WHERE [USER] = @p01", deleteUser);
				Run(connection, "DELETE FROM TP_ACTIVE_ENTRIES WHERE [USER] = @p01", deleteUser);
				Run(connection, "DELETE FROM TP_SUMMARY WHERE [USER] = @p01", deleteUser);
			}
			Run(connection, "DELETE FROM TP_ANWENDER_WORKMODELLIST WHERE PARENTOBJECT = @p01", deleteUser);
			Run(connection, "DELETE FROM TP_ANWENDER WHERE ID = @p01", deleteUser);
		}
	}
}
