/*
 * Tests of the back-end services that Factory hands out, each run on its own new SQLite file that
 * TestDatabase creates with the current logon user and the projects Alpha (tasks Design, Build)
 * and Beta. The tests drive the services through the TestDatabase connection. They check the
 * outcome through the services' own load and state calls, or by reading tables with
 * TestDatabase.Select. Since each test builds its own TestDatabase, no data passes between tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using TellaLin.Dao;
using TellaLin.Dao.Enums;
using TellaLin.Dao.Licensing;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Settings;
using TellaLin.Dao.TimeEntries;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Interfaces;
using TellaLin.Interfaces.LicensingService;
using Xunit;

namespace TellaLin.Tests
{
	/// <summary>A fresh database file with the current user and two projects, reached through Factory.</summary>
	public class TestDatabase : IDisposable
	{
		public readonly TellaLinConnection Connection;
		public readonly IUser User;
		public readonly IProject Alpha;
		public readonly IProject Beta;

		public TestDatabase()
		{
			// The cast lets the constructor set ConnectionString, which here is a bare file path;
			// a new GUID in the name gives each instance its own file in the temp folder.
			this.Connection = (TellaLinConnection)Factory.DatabaseProvider.CreateConnection();
			this.Connection.ConnectionString = Path.Combine(Path.GetTempPath(), "tellalin-" + Guid.NewGuid() + ".db");
			Factory.DatabaseProvider.CreateDatabase(this.Connection);
			// User keeps what SaveUser returns; the tests pass its Id as the user key and look the
			// user up by its logon name.
			this.User = Factory.UserService.SaveUser(this.Connection, Factory.UserService.CreateUser(this.Connection, Factory.UserService.GetLogonName(this.Connection)));
			this.Alpha = this.Project("Alpha", "Design", "Build");
			this.Beta = this.Project("Beta");
		}

		/// <summary>
		/// Adds one TaskStub per description, or none when none are given, and returns what
		/// SaveProject returns so callers get the stored project's Id.
		/// </summary>
		public IProject Project(string name, params string[] tasks)
		{
			IProject project = Factory.ProjectService.CreateProject(this.Connection);
			project.ProjectName = name;
			foreach (string description in tasks)
			{
				TaskStub task = new TaskStub();
				task.Description = description;
				project.TaskList.Add(task);
			}
			return Factory.ProjectService.SaveProject(this.Connection, project);
		}

		public DataTable Select(string sql, params object[] parameters)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + this.Connection.ConnectionString))
			using (SqliteCommand command = connection.CreateCommand())
			{
				connection.Open();
				command.CommandText = sql;
				for (int i = 0; i < parameters.Length; i++)
					command.Parameters.AddWithValue("@p" + (i + 1), parameters[i]);
				DataTable table = new DataTable();
				using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
					adapter.Fill(table);
				return table;
			}
		}

		public void Dispose()
		{
		}
	}

	public class LoggingTests
	{
		/// <summary>
		/// Expects StandBy before the start, InProgress after it and WorkTimePaused during the
		/// break. It expects InProgress again once CommitLogging ends the break, and StandBy after
		/// EndLogging with one finished row.
		/// </summary>
		[Fact]
		public void StartBreakGoOnAndEndMakeOneFinishedEntry()
		{
			TestDatabase db = new TestDatabase();
			Guid user = db.User.Id;
			Assert.Equal(TimeEntryLoggingState.StandBy, Factory.TimeEntryLoggingService.GetUserLoggingState(db.Connection, user));

			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user, db.Alpha.Id, "Design");
			Assert.Equal(TimeEntryLoggingState.InProgress, Factory.TimeEntryLoggingService.GetUserLoggingState(db.Connection, user));
			IActiveTimeEntry entry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(db.Connection, user);
			Assert.Equal("Alpha", entry.ProjectName);
			Assert.Equal(db.User.LogonName, entry.LogonName);
			Assert.Equal("Design", entry.Description);

			Factory.TimeEntryLoggingService.StartBreakTimeLogging(db.Connection, user);
			Assert.Equal(TimeEntryLoggingState.WorkTimePaused, Factory.TimeEntryLoggingService.GetUserLoggingState(db.Connection, user));
			// How long the break lasts depends on the clock, so the test asks only for break time
			// above zero.
			Factory.TimeEntryLoggingService.CommitLogging(db.Connection, user);
			entry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(db.Connection, user);
			Assert.Equal(TimeEntryLoggingState.InProgress, Factory.TimeEntryLoggingService.GetTimeEntryLoggingState(entry));
			Assert.True(entry.BreakTime100 > 0);

			Factory.TimeEntryLoggingService.EndLogging(db.Connection, user);
			Assert.Equal(TimeEntryLoggingState.StandBy, Factory.TimeEntryLoggingService.GetUserLoggingState(db.Connection, user));
			DataTable entries = db.Select("SELECT DESCRIPTION, BREAKTIME FROM TP_ENTRIES");
			Assert.Equal(1, entries.Rows.Count);
			Assert.Equal("Design", entries.Rows[0]["DESCRIPTION"]);
			Assert.True((double)entries.Rows[0]["BREAKTIME"] > 0);
		}

		/// <summary>
		/// A second start is expected to finish the first entry, which becomes the single row, and
		/// to make the Beta entry active despite its null task description; cancelling then drops
		/// that entry without writing it.
		/// </summary>
		[Fact]
		public void SecondStartEndsTheFirstAndCancelDropsTheEntry()
		{
			TestDatabase db = new TestDatabase();
			Guid user = db.User.Id;
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user, db.Alpha.Id, "Build");
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user, db.Beta.Id, null);
			Assert.Equal(1, db.Select("SELECT ID FROM TP_ENTRIES").Rows.Count);
			Assert.Equal(db.Beta.Id, Factory.TimeEntryLoggingService.LoadActiveTimeEntry(db.Connection, user).ProjectId);

			Factory.TimeEntryLoggingService.CancelLogging(db.Connection, user);
			Assert.Null(Factory.TimeEntryLoggingService.LoadActiveTimeEntry(db.Connection, user));
			Assert.Equal(1, db.Select("SELECT ID FROM TP_ENTRIES").Rows.Count);
		}

		[Fact]
		public void EndUsesTheSavedLogoffTimeAndEditedValues()
		{
			TestDatabase db = new TestDatabase();
			Guid user = db.User.Id;
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user, db.Alpha.Id, "Design");
			IActiveTimeEntry entry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(db.Connection, user);
			// Today minus 10 hours is 14:00 the day before. With logoff three hours later,
			// Duration100 and the DURATION column that EndLogging writes are expected to be 3.0,
			// and LOGOFF to be the saved time rather than the moment of ending.
			DateTime logon = DateTime.Today.AddHours(-10);
			entry.LogonTime = logon;
			entry.LogoffTime = logon.AddHours(3);
			entry.Description = "Review";
			entry = Factory.TimeEntryLoggingService.SaveActiveTimeEntry(db.Connection, entry);
			Assert.Equal(logon, entry.LogonTime);
			Assert.Equal(3.0, entry.Duration100, 6);

			Factory.TimeEntryLoggingService.EndLogging(db.Connection, user);
			DataRow finished = db.Select("SELECT LOGON, LOGOFF, DESCRIPTION, DURATION FROM TP_ENTRIES").Rows[0];
			Assert.Equal(logon.AddHours(3), (DateTime)finished["LOGOFF"]);
			Assert.Equal("Review", finished["DESCRIPTION"]);
			Assert.Equal(3.0, (double)finished["DURATION"], 6);
		}
	}

	public class BackEndTests
	{
		/// <summary>
		/// Each start ends the previous entry, giving Alpha/Design, Beta/Support and Alpha/Design;
		/// the Old entry is then moved 40 days back. Looking back 14 days, the test expects the two
		/// distinct pairs newest first, no Old, and Alpha as the last project used.
		/// </summary>
		[Fact]
		public void LastUsedProjectsAreTheRecentPairsNewestFirst()
		{
			TestDatabase db = new TestDatabase();
			Guid user = db.User.Id;
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user, db.Alpha.Id, "Design");
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user, db.Beta.Id, "Support");
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user, db.Alpha.Id, "Design");
			Factory.TimeEntryLoggingService.EndLogging(db.Connection, user);
			IProject old = db.Project("Old");
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, user, old.Id, "Archive");
			IActiveTimeEntry entry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(db.Connection, user);
			entry.LogonTime = DateTime.Today.AddDays(-40);
			entry.LogoffTime = entry.LogonTime.AddHours(1);
			Factory.TimeEntryLoggingService.SaveActiveTimeEntry(db.Connection, entry);
			Factory.TimeEntryLoggingService.EndLogging(db.Connection, user);

			List<ILastUsedProject> last = Factory.ProjectService.SearchProjectsLastUsedByUser(db.Connection, user, 14);
			Assert.Equal(2, last.Count);
			Assert.Equal("Alpha", last[0].ProjectName);
			Assert.Equal("Design", last[0].TaskDescription);
			Assert.Equal(db.Beta.Id, last[1].ProjectId);
			Assert.Equal(db.Alpha.Id, Factory.ProjectService.GetLastProjectUsedByUser(db.Connection, user).ProjectId);
			// The tasks were added as Design, Build and are expected to load as Build, Design.
			Assert.Equal(new[] { "Build", "Design" }, Factory.ProjectService.LoadProject(db.Connection, db.Alpha.Id).TaskList.ConvertAll(t => t.Description).ToArray());
		}

		[Fact]
		public void CurrentUserIsTheStoredUserWithTheLogonName()
		{
			TestDatabase db = new TestDatabase();
			Assert.Equal(db.User.Id, Factory.UserService.GetCurrentUser(db.Connection).Id);
			// The logon name in upper case is expected to find the same user, so the lookup
			// ignores case.
			Assert.Equal(db.User.Id, Factory.UserService.EvaluateUserId(db.Connection, db.User.LogonName.ToUpper()));

			// Once this UPDATE gives every stored user another logon, no user is expected to
			// match: GetCurrentUser gives null and EvaluateUserId gives Guid.Empty.
			db.Select("UPDATE TP_ANWENDER SET LOGON = 'somebody.else'");
			Assert.Null(Factory.UserService.GetCurrentUser(db.Connection));
			Assert.Equal(Guid.Empty, Factory.UserService.EvaluateUserId(db.Connection, Environment.UserName));
		}

		[Fact]
		public void LicensingIsDemoWithoutLicenceAndRefusesEveryCode()
		{
			TestDatabase db = new TestDatabase();
			int daysLeft;
			Assert.Equal(LicensingState.Demo, Factory.TpClientLicensingService.GetLicensingState(db.Connection, db.User.Id, out daysLeft));
			// Any code is expected to be refused, and the state stays Demo.
			Assert.Throws<ApplicationLicenseException>(() => Factory.TpClientLicensingService.AddApplicationLicense(db.Connection, "me", "ANY-CODE"));
			Assert.Equal(LicensingState.Demo, Factory.TpClientLicensingService.GetLicensingState(db.Connection, db.User.Id, out daysLeft));
		}

		/// <summary>
		/// Before any save, the defaults load. After saving, the changed values are expected to
		/// load back, with the 45 set through RemaindUserAfterMinutes read as a TimeSpan of 45
		/// minutes, under the saved object's Id.
		/// </summary>
		[Fact]
		public void WatcherSettingsAreDefaultsUntilSavedThenRoundTrip()
		{
			TestDatabase db = new TestDatabase();
			ITpWatcherSettings settings = Factory.ConfigurationProvider.LoadTpWatcherSettings(db.Connection, db.User.Id);
			Assert.True(settings.ShowDialogAfterLogon);
			Assert.Equal(14, settings.NumberOfQuickSelectedDays);

			settings.ToolTip = TpToolTip.InformationWindow;
			settings.NumberOfQuickSelectedDays = 3;
			settings.RemaindUserAfterMinutes = 45;
			Factory.ConfigurationProvider.SaveTpWatcherSettings(db.Connection, db.User.Id, settings);

			ITpWatcherSettings loaded = Factory.ConfigurationProvider.LoadTpWatcherSettings(db.Connection, db.User.Id);
			Assert.Equal(TpToolTip.InformationWindow, loaded.ToolTip);
			Assert.Equal(3, loaded.NumberOfQuickSelectedDays);
			Assert.Equal(TimeSpan.FromMinutes(45), loaded.RemaindUserAfterTimeSpan);
			Assert.Equal(settings.Id, loaded.Id);
		}

		[Fact]
		public void MissingOrForeignFileIsNotAvailableAndCreatedDatabaseIsValid()
		{
			TellaLinConnection connection = (TellaLinConnection)Factory.DatabaseProvider.CreateConnection();
			connection.ConnectionString = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
			// A missing file and a file of plain text are both expected to make
			// IsDatabaseAvailable throw DatabaseNotAvailableException instead of returning.
			Assert.Throws<DatabaseNotAvailableException>(() => Factory.DatabaseProvider.IsDatabaseAvailable(connection));

			File.WriteAllText(connection.ConnectionString, "this is no database, just some text to fill a page of a file.");
			Assert.Throws<DatabaseNotAvailableException>(() => Factory.DatabaseProvider.IsDatabaseAvailable(connection));

			TestDatabase db = new TestDatabase();
			// These checks pass by not throwing. The new database is then expected to carry
			// version 1.93, both physically and as the app version stored under "Tp".
			Factory.DatabaseProvider.IsDatabaseAvailable(db.Connection);
			Factory.DatabaseProvider.IsDatabaseValid(db.Connection);
			Assert.Equal(1.93, db.Connection.PhysicalDatabaseVersion);
			Assert.Equal("1.93", ((TellaLin.Dao.Core.AppVersionStub)Factory.DatabaseProvider.GetAppVersion(db.Connection, "Tp")).Version);
		}

		[Fact]
		public void WorkdayComesFromTheUsersWorkModel()
		{
			TestDatabase db = new TestDatabase();
			// 14 December 2026 is a Monday and 13 December a Sunday. The work model is expected to
			// make the Monday a working day with a break from 12:00 and 0.5 estimated, and the
			// Sunday a day off.
			IWorkday monday = Factory.WorkModelService.GetWorkDayModel(db.Connection, db.User.Id, new DateTime(2026, 12, 14));
			Assert.True(monday.HasToWork);
			Assert.Equal(new TimeSpan(12, 0, 0), monday.BeginOfBreak.TimeOfDay);
			Assert.Equal(0.5, monday.EstimatedBreakTime, 6);
			Assert.False(Factory.WorkModelService.GetWorkDayModel(db.Connection, db.User.Id, new DateTime(2026, 12, 13)).HasToWork);
		}
	}
}
