/*
 * Exercises the project, user, settings, work model and licensing services through Factory, with a
 * new TestDatabase in each test that holds one user and the projects Alpha and Beta. Most tests
 * change data through one service call and check it through another or through raw SQL on the TP
 * tables. They therefore also fix how deletes, copies and saves show up in the stored rows.
 * Logging is started and ended with TimeEntryLoggingService to give users and projects entries to
 * keep or drop.
 */
using System;
using System.Collections.Generic;
using TellaLin.Dao.Licensing;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Settings;
using TellaLin.Dao.TimeEntries;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Interfaces;
using TellaLin.Watcher;
using Xunit;

namespace TellaLin.Tests
{
	/// <summary>The members of the local services that the Switches hand on, through Factory.</summary>
	public class ProjectServiceTests
	{
		[Fact]
		public void DeletedProjectLeavesTheActiveListAndStaysWithItsEntries()
		{
			TestDatabase db = new TestDatabase();
			// An entry is logged and closed on Beta first, so the deleted project still has an
			// entry pointing to it.
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Beta.Id, "Support");
			Factory.TimeEntryLoggingService.EndLogging(db.Connection, db.User.Id);
			Factory.ProjectService.DeleteProject(db.Connection, db.Beta.Id);

			// Deleting only flags the project. It leaves the active search, but SearchProjects
			// still returns both projects, and its name stays resolvable for its old entry and in
			// the user's recently used list.
			Assert.Equal(new[] { "Alpha" }, Factory.ProjectService.SearchActiveProjects(db.Connection, null).ConvertAll(p => p.ProjectName).ToArray());
			Assert.Equal(2, Factory.ProjectService.SearchProjects(db.Connection, null).Count);
			Assert.True(Factory.ProjectService.LoadProject(db.Connection, db.Beta.Id).IsProjectDeleted);
			Assert.Equal("Beta", Factory.ProjectService.GetProjectName(db.Connection, db.Beta.Id));
			Assert.Equal("Beta", Factory.ProjectService.SearchProjectsLastUsedByUser(db.Connection, db.User.Id, 14)[0].ProjectName);
		}

		[Fact]
		public void CopyIsANewProjectWithTheTasks()
		{
			TestDatabase db = new TestDatabase();
			// CopyProject returns the new project's id. The tasks are copied, while the original
			// keeps its own two.
			Guid copy = Factory.ProjectService.CopyProject(db.Connection, db.Alpha.Id, "Alpha 2");
			Assert.NotEqual(db.Alpha.Id, copy);
			IProject loaded = Factory.ProjectService.LoadProject(db.Connection, copy);
			Assert.Equal("Alpha 2", loaded.ProjectName);
			Assert.Equal(new[] { "Build", "Design" }, loaded.TaskList.ConvertAll(t => t.Description).ToArray());
			Assert.Equal(2, Factory.ProjectService.LoadProject(db.Connection, db.Alpha.Id).TaskList.Count);
		}
	}

	public class UserServiceTests
	{
		[Fact]
		public void DeleteUserKeepsOrDropsHisEntries()
		{
			TestDatabase db = new TestDatabase();
			// CopyUser returns a user with a new id; its logon name is changed and saved before
			// the checks.
			IUser other = Factory.UserService.CopyUser(db.Connection, db.User.Id);
			Assert.NotEqual(db.User.Id, other.Id);
			other.LogonName = "other";
			Factory.UserService.SaveUser(db.Connection, other);
			// UserExists matches logon names regardless of case.
			Assert.True(Factory.UserService.UserExists(db.Connection, "OTHER"));
			foreach (IUser user in new[] { db.User, other })
			{
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user.Id, db.Alpha.Id, "Design");
				// Two starts per user leave one finished entry in TP_ENTRIES and the second one
				// active, which the row counts below rely on.
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user.Id, db.Alpha.Id, "Build");
			}

			// UserOnly removes the user but keeps that finished entry.
			Factory.UserService.DeleteUser(db.Connection, other.Id, DeleteMode.UserOnly);
			Assert.False(Factory.UserService.UserExists(db.Connection, "other"));
			Assert.Equal(1, db.Select("SELECT ID FROM TP_ENTRIES WHERE [USER] = @p1", other.Id).Rows.Count);

			// UserAndEntries also removes the user's finished entries and the active entry.
			Factory.UserService.DeleteUser(db.Connection, db.User.Id, DeleteMode.UserAndEntries);
			Assert.Null(Factory.UserService.LoadUser(db.Connection, db.User.Id));
			Assert.Equal(0, db.Select("SELECT ID FROM TP_ENTRIES WHERE [USER] = @p1", db.User.Id).Rows.Count);
			Assert.Null(Factory.TimeEntryLoggingService.LoadActiveTimeEntry(db.Connection, db.User.Id));
		}

		[Fact]
		public void InvalidatedUserIsNoLongerAuthorizedAndRefusedAtStart()
		{
			TestDatabase db = new TestDatabase();
			// The test database starts with exactly one authorized user.
			Assert.Single(Factory.UserService.GetAllAuthorizedUserLogons(db.Connection));
			Factory.UserService.InvalidateUser(db.Connection, db.User.Id);
			Assert.Empty(Factory.UserService.SearchAuthorizedUsers(db.Connection, null));
			Assert.Empty(Factory.UserService.GetAllAuthorizedUserLogons(db.Connection));

			// The thread principal is set to the invalidated user, and InitialLoad then refuses to
			// start with NoSufficientRightsException.
			System.Threading.Thread.CurrentPrincipal = new TellaLin.Dao.Security.TellaLinPrincipal(db.User, new TellaLin.Dao.Security.TellaLinIdentity(db.User));
			using (WatcherNotification watcher = new WatcherNotification())
			{
				watcher.Connection = db.Connection;
				Assert.Throws<NoSufficientRightsException>(() => watcher.InitialLoad());
			}
		}
	}

	public class SettingsAndWorkModelTests
	{
		[Fact]
		public void ProjectSettingsAreSavedAndLoadedAgain()
		{
			TestDatabase db = new TestDatabase();
			// Saving true and then false checks both directions of the flag.
			foreach (bool instant in new[] { true, false })
			{
				ITpProjectSettings settings = Factory.ConfigurationProvider.LoadTpProjectSettings(db.Connection);
				settings.InstantProjectCreation = instant;
				Factory.ConfigurationProvider.SaveTpProjectSettings(db.Connection, settings);
				Assert.Equal(instant, Factory.ConfigurationProvider.LoadTpProjectSettings(db.Connection).InstantProjectCreation);
			}
			// Saving twice updates the one settings row instead of adding another.
			Assert.Equal(1, db.Select("SELECT ID FROM TP_PROJECT_SETTINGS").Rows.Count);
		}

		[Fact]
		public void ClientSettingsAreDefaultsUntilSaved()
		{
			TestDatabase db = new TestDatabase();
			ITpClientSettings settings = Factory.ConfigurationProvider.LoadTpClientSettings(db.Connection, db.User.Id);
			// Before any save, the loaded settings are defaults, with weekends shown.
			Assert.True(settings.ShowWeekends);
			settings.ShowWeekends = false;
			settings.ViewingSystem = ViewingSystem.Decimal;
			Factory.ConfigurationProvider.SaveTpClientSettings(db.Connection, db.User.Id, settings);

			ITpClientSettings loaded = Factory.ConfigurationProvider.LoadTpClientSettings(db.Connection, db.User.Id);
			Assert.False(loaded.ShowWeekends);
			Assert.Equal(ViewingSystem.Decimal, loaded.ViewingSystem);
			// The reload keeps the same settings Id, so a save updates the row it loaded.
			Assert.Equal(settings.Id, loaded.Id);
		}

		[Fact]
		public void WorkDaysOverARangeComeFromTheModelValidOnEachDate()
		{
			TestDatabase db = new TestDatabase();
			// Fetches the model valid in that month, then copies it. The copy gets new workday
			// ids, so editing it leaves the first model unchanged.
			IWorkModel first = Factory.WorkModelService.GetWorkModel(db.Connection, db.User.Id, new DateTime(2026, 12, 1));
			WorkModelStub later = (WorkModelStub)Factory.WorkModelService.CopyWorkModel(Factory.WorkModelService.LoadWorkModel(db.Connection, first.Id));
			Assert.NotEqual(first.Monday.Id, later.Monday.Id);
			// The copy takes over from a Wednesday on with Thursday free, and it is stored by
			// saving the user it was added to.
			later.ValidSince = new DateTime(2026, 12, 16);
			later.Thursday.HasToWork = false;
			db.User.WorkModels.Add(later);
			Factory.UserService.SaveUser(db.Connection, db.User);

			// Each day in the seven-day range maps to the workday of whichever model is valid on
			// that date. The Monday still comes from the first model, with its break start
			// carrying that day's date, while Thursday follows the later model.
			Dictionary<DateTime, IWorkday> days = Factory.WorkModelService.GetWorkDayModels(db.Connection, db.User.Id, new DateTime(2026, 12, 14), new DateTime(2026, 12, 20));
			Assert.Equal(7, days.Count);
			Assert.True(days[new DateTime(2026, 12, 14)].HasToWork);
			Assert.Equal(new DateTime(2026, 12, 14, 12, 0, 0), days[new DateTime(2026, 12, 14)].BeginOfBreak);
			Assert.Equal(first.Monday.Id, days[new DateTime(2026, 12, 14)].Id);
			Assert.False(days[new DateTime(2026, 12, 17)].HasToWork);
			// Saturday is free because the copy kept the first model's weekend.
			Assert.False(days[new DateTime(2026, 12, 19)].HasToWork);

			// Deleting the later model makes the first model cover Thursday again.
			Factory.WorkModelService.DeleteWorkModel(db.Connection, later.Id);
			Assert.Null(Factory.WorkModelService.LoadWorkModel(db.Connection, later.Id));
			Assert.True(Factory.WorkModelService.GetWorkDayModel(db.Connection, db.User.Id, new DateTime(2026, 12, 17)).HasToWork);
		}
	}

	public class LicensingServiceTests
	{
		[Fact]
		public void StoredLicenceRegistersUsersUntilRemoved()
		{
			TestDatabase db = new TestDatabase();
			// A licence row valid for 100 more days is written directly into TP_LICENSES.
			db.Select("INSERT INTO TP_LICENSES (ID, VALID_UNTIL) VALUES (@p1, @p2)", Guid.NewGuid(), DateTime.Today.AddDays(100));
			int daysLeft;
			// A user not yet registered under the licence is reported as NewUser; daysLeft is not
			// checked in this test.
			Assert.Equal(LicensingState.NewUser, Factory.TpClientLicensingService.GetLicensingState(db.Connection, db.User.Id, out daysLeft));
			Factory.TpClientLicensingService.RegisterUsers(db.Connection, new List<Guid> { db.User.Id });
			Assert.Equal(LicensingState.CentralLicensed, Factory.TpClientLicensingService.GetLicensingState(db.Connection, db.User.Id, out daysLeft));
			UserSearchStub search = new UserSearchStub();
			// The licence search matches the logon name regardless of case.
			search.LogonName = db.User.LogonName.ToUpper();
			Assert.Equal(db.User.Id, ((UserLicenseStub)Factory.TpClientLicensingService.SearchUserLicenses(db.Connection, search)[0]).Id);

			Factory.TpClientLicensingService.UnregisterUsers(db.Connection, new List<Guid> { db.User.Id });
			Assert.Empty(Factory.TpClientLicensingService.SearchUserLicenses(db.Connection, null));
			// The licences are removed one by one through the service, and with none left the user
			// falls back to Demo.
			foreach (IApplicationLicense licence in Factory.TpClientLicensingService.GetApplicationLicenses(db.Connection))
				Factory.TpClientLicensingService.RemoveApplicationLicense(db.Connection, ((ApplicationLicenseStub)licence).Id);
			Assert.Equal(LicensingState.Demo, Factory.TpClientLicensingService.GetLicensingState(db.Connection, db.User.Id, out daysLeft));
		}
	}
}
