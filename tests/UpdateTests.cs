/*
 * Builds by hand a SQLite file in the 1.82 schema, with a few users, projects, entries and monthly
 * summaries, and opens it through the WelcomeControl wizard page, which runs the update. One test
 * checks the updated schema and the carried-over data against a freshly created TestDatabase. Two
 * others make the update fail and check that the page stays, the version is unchanged and the file
 * bytes are identical.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using TellaLin.Dao;
using TellaLin.Facade;
using TellaLin.Flow.OpenDatabase;
using PrilaVia.Windows;
using Xunit;

namespace TellaLin.Tests
{
	/// <summary>A 1.82 database opened through the open-database wizard, which updates it.</summary>
	public class UpdateTests
	{
		/// <summary>
		/// Fixed for the test class, so the rows Make182 writes and the later lookups use the same
		/// ids.
		/// </summary>
		static readonly Guid user = Guid.NewGuid(), ghost = Guid.NewGuid(), builder = Guid.NewGuid(), alpha = Guid.NewGuid(), design = Guid.NewGuid(), district = Guid.NewGuid();

		/// <summary>
		/// Each call writes a new uniquely named file in the temp folder, so tests never share a
		/// database. Leaving out the current user makes the update fail, which the failure test
		/// uses.
		/// </summary>
		static string Make182(bool withCurrentUser = true)
		{
			string file = Path.Combine(Path.GetTempPath(), "tellalin182-" + Guid.NewGuid() + ".db");
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
			{
				connection.Open();
				// Runs one statement, binding the values by position as @p1, @p2 and so on.
				Action<string, object[]> run = (sql, values) =>
				{
					using (SqliteCommand command = connection.CreateCommand())
					{
						command.CommandText = sql;
						for (int i = 0; i < values.Length; i++)
							command.Parameters.AddWithValue("@p" + (i + 1), values[i]);
						command.ExecuteNonQuery();
					}
				};
				foreach (string table in new[] {
					"TP_WORKDAYMODEL (Id GUID, HasToWork BIT, WorkTime DOUBLE, TimeFrameDefined BIT, BeginOfWork DATETIME, EndOfWork DATETIME, BreakDefined BIT, BeginOfBreak DATETIME, EndOfBreak DATETIME)",
					"TP_WORKMODEL (Id GUID, ValidSince DATETIME, Monday GUID, Tuesday GUID, Wednesday GUID, Thursday GUID, Friday GUID, Saturday GUID, Sunday GUID)",
					"TP_ANWENDER (Id GUID, Anwender NVARCHAR(50), Name NVARCHAR(100), Rechte INT, Fahrtzeitanrechung DOUBLE, Jahresurlaub INT, Selbststaendig BIT, MaxUeberstunden DOUBLE, KeyUeberstunden NVARCHAR(1), RestUrlaub DOUBLE, RestUeberstunden DOUBLE, Krank DOUBLE, DefaultWorkModel GUID)",
					"TP_ANWENDER_WORKMODELLIST (ParentObject GUID, Property GUID)",
					"TP_PROJECTS (Id GUID, Project NVARCHAR(100), Description NVARCHAR(255), Deleted BIT, StartDate DATETIME, EndDate DATETIME, CurrencyStr NVARCHAR(10), PricePerHour DOUBLE, MwSt DOUBLE, Color BIGINT)",
					"TP_TASKS (Id GUID, Description NVARCHAR(255))",
					"TP_PROJECTS_TASKLIST (Property GUID, ParentObject GUID)",
					"TP_ENTRIES (Id GUID, Anwender NVARCHAR(50), Projekt NVARCHAR(100), Angemeldet DATETIME, Abgemeldet DATETIME, Bemerkung NVARCHAR(4000), Spezial INT, Pause DOUBLE, Duration DOUBLE, DurationAsDay DOUBLE, Worktime DOUBLE, IsPayed BIT)",
					"TP_SUMMARY (Id GUID, LogonName NVARCHAR(50), curMonth INT, curYear INT, Overtime DOUBLE, Breaktime DOUBLE, DriveTime DOUBLE, SpareTime DOUBLE, Worktime DOUBLE, TakenOvertime DOUBLE, TakenHoliday DOUBLE, TakenHolidayAsDays DOUBLE, Illness DOUBLE, IllnessAsDays DOUBLE, OvertimeKey NVARCHAR(1), PercentDrivingtime DOUBLE, HolidayPerYear INT, MaxOvertime DOUBLE, District GUID)",
					"LAENDER (GuidId GUID, Land NVARCHAR(100), Bundesland NVARCHAR(100))" })
					run("CREATE TABLE " + table, new object[0]);

				// The current user is stored under the lower-cased system user name, and the test
				// later expects GetCurrentUser to return this row.
				string logon = Environment.UserName.ToLower();
				if (withCurrentUser)
					run("INSERT INTO TP_ANWENDER (Id, Anwender, Name, Rechte, Jahresurlaub, RestUrlaub, RestUeberstunden) VALUES (@p1, @p2, 'Anna', 2, 30, 3, 5)", new object[] { user, logon });
				// A user with rights -1 whose summary exists; the update is expected not to carry
				// it over.
				run("INSERT INTO TP_ANWENDER (Id, Anwender, Name, Rechte) VALUES (@p1, 'ghost', 'Gone', -1)", new object[] { ghost });
				run("INSERT INTO TP_ANWENDER (Id, Anwender, Name, Rechte, RestUrlaub, RestUeberstunden) VALUES (@p1, 'B.Builder', 'Bob', 2, 0, 0)", new object[] { builder });
				run("INSERT INTO TP_ENTRIES (Id, Anwender, Projekt, Angemeldet, Abgemeldet, Bemerkung, Spezial, Pause, Duration, DurationAsDay, Worktime, IsPayed) VALUES (@p1, 'B.Builder', 'Alpha', @p2, @p3, 'Design', 0, 0, 2, 0, 2, 0)",
					new object[] { Guid.NewGuid(), new DateTime(2026, 1, 6, 8, 0, 0), new DateTime(2026, 1, 6, 10, 0, 0) });
				run("INSERT INTO TP_PROJECTS (Id, Project, Deleted, CurrencyStr, PricePerHour, MwSt, Color) VALUES (@p1, 'Alpha', 0, 'EUR', 40, 19, 0)", new object[] { alpha });
				run("INSERT INTO TP_TASKS (Id, Description) VALUES (@p1, 'Design')", new object[] { design });
				run("INSERT INTO TP_PROJECTS_TASKLIST (Property, ParentObject) VALUES (@p1, @p2)", new object[] { design, alpha });
				// IsPayed is NULL here, and the next entry's project Internal has no TP_PROJECTS
				// row of its own.
				run("INSERT INTO TP_ENTRIES (Id, Anwender, Projekt, Angemeldet, Abgemeldet, Bemerkung, Spezial, Pause, Duration, DurationAsDay, Worktime, IsPayed) VALUES (@p1, @p2, 'Alpha', @p3, @p4, 'Design', 0, 0.5, 8, 0, 7.5, NULL)",
					new object[] { Guid.NewGuid(), logon, new DateTime(2025, 12, 1, 8, 0, 0), new DateTime(2025, 12, 1, 16, 0, 0) });
				run("INSERT INTO TP_ENTRIES (Id, Anwender, Projekt, Angemeldet, Abgemeldet, Bemerkung, Spezial, Pause, Duration, DurationAsDay, Worktime, IsPayed) VALUES (@p1, @p2, 'Internal', @p3, @p4, 'Meeting', 0, 0, 1, 0, 1, 1)",
					new object[] { Guid.NewGuid(), logon, new DateTime(2026, 1, 5, 8, 0, 0), new DateTime(2026, 1, 5, 9, 0, 0) });
				run("INSERT INTO LAENDER (GuidId, Land, Bundesland) VALUES (@p1, 'Germany', 'Bavaria')", new object[] { district });
				// Each summary row sets one month's overtime as @p5, leave taken in days as @p6
				// and sickness in days as @p7.
				string summary = "INSERT INTO TP_SUMMARY (Id, LogonName, curMonth, curYear, Overtime, Breaktime, DriveTime, SpareTime, Worktime, TakenOvertime, TakenHoliday, TakenHolidayAsDays, Illness, IllnessAsDays, OvertimeKey, PercentDrivingtime, HolidayPerYear, MaxOvertime, District) VALUES (@p1, @p2, @p3, @p4, @p5, 0, 0, 0, 160, 0, 0, @p6, 0, @p7, 'P', 0, 30, 0, @p8)";
				run(summary, new object[] { Guid.NewGuid(), logon, 12, 2025, 2.0, 2.0, 1.0, district });
				run(summary, new object[] { Guid.NewGuid(), logon, 1, 2026, 1.0, 4.0, 0.5, district });
				run(summary, new object[] { Guid.NewGuid(), "ghost", 1, 2026, 9.0, 0.0, 0.0, district });
				run(summary, new object[] { Guid.NewGuid(), "B.Builder", 1, 2026, 0.5, 0.0, 0.0, district });
			}
			return file;
		}

		static AssistentControl Open(WelcomeControl page, TellaLinConnection connection, string file)
		{
			page.Tag = connection;
			Ui.Field<TextBox>(page, "txtFile").Text = file;
			return page.NextStep();
		}

		[Fact]
		public void Database182IsUpdatedToTheCurrentVersionWithItsData()
		{
			string file = Make182();
			TellaLinConnection connection = (TellaLinConnection)Factory.DatabaseProvider.CreateConnection();
			WelcomeControl page = new WelcomeControl();
			// The update ends on version 1.93 with NextStep returning null, and it logs at least
			// four steps in the progress list.
			Assert.Null(Open(page, connection, file));
			Assert.Equal(1.93, connection.PhysicalDatabaseVersion);
			Assert.True(Ui.Field<ListBox>(page, "lstProgress").Items.Count >= 4);

			Assert.Equal(user, Factory.UserService.GetCurrentUser(connection).Id);
			// The user with rights -1 is not found after the update.
			Assert.Equal(Guid.Empty, Factory.UserService.EvaluateUserId(connection, "ghost"));
			Assert.Equal(new[] { "Design" }, Factory.ProjectService.LoadProject(connection, alpha).TaskList.ConvertAll(t => t.Description).ToArray());
			// There are two active projects: Alpha, and the Internal project named only by an
			// entry.
			Assert.Equal(2, Factory.ProjectService.SearchActiveProjects(connection, null).Count);

			TestDatabase fresh = new TestDatabase();
			TestDatabase updated = new TestDatabase();
			// A second TestDatabase pointed at the updated file gives raw SQL access to it, while
			// the fresh one supplies the reference table list.
			updated.Connection.ConnectionString = file;
			Func<string, DataTable> select = sql => updated.Select(sql, user);
			Assert.Equal(2, select("SELECT ID FROM TP_ENTRIES WHERE [USER] = @p1").Rows.Count);
			DataTable summaries = select("SELECT CUR_YEAR, TOTAL_OVERTIME, REMAIN_LEAVE_AS_DAYS_YEAR, LEAVE_AS_DAYS_YEAR, SICK_AS_DAYS_YEAR FROM TP_SUMMARY WHERE [USER] = @p1 ORDER BY CUR_YEAR");
			Assert.Equal(2, summaries.Rows.Count);
			// The expected figures follow from the rows. The earlier year's overtime 7.0 is the
			// carried 5 plus the month's 2, and its remaining leave 1.0 is the carried 3 less 2
			// taken. The later year adds 1 for 8.0 and has 30 days less 3 taken, which is 27.
			Assert.Equal(new object[] { 2025, 7.0, 1.0, 2.0, 1.0 }, summaries.Rows[0].ItemArray);
			Assert.Equal(new object[] { 2026, 8.0, 27.0, 3.0, 0.5 }, summaries.Rows[1].ItemArray);

			Assert.Equal(builder, Factory.UserService.EvaluateUserId(connection, "B.Builder"));
			Assert.Equal(1, updated.Select("SELECT ID FROM TP_ENTRIES WHERE [USER] = @p1", builder).Rows.Count);
			// The second user carried nothing over, so its overtime is just the month's 0.5.
			Assert.Equal(0.5, updated.Select("SELECT TOTAL_OVERTIME FROM TP_SUMMARY WHERE [USER] = @p1", builder).Rows[0][0]);
			// Each migrated summary points to a country and a district, and the district belongs
			// to that country. SQLite returns that comparison as the integer 1. Only three rows
			// remain because the summary for ghost is dropped.
			DataTable places = updated.Select("SELECT c.NAME, d.NAME, d.COUNTRY = c.ID FROM TP_SUMMARY s INNER JOIN PH_COUNTRY c ON c.ID = s.COUNTRY INNER JOIN PH_DISTRICT d ON d.ID = s.DISTRICT");
			Assert.Equal(3, places.Rows.Count);
			Assert.Equal(new object[] { "Germany", "Bavaria", 1L }, places.Rows[0].ItemArray);
			// Apart from tables whose names start with TP182, the updated file has as many tables
			// as a freshly created database.
			Assert.Equal(select("SELECT name, sql FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'TP182%' ORDER BY name").Rows.Count,
				fresh.Select("SELECT name FROM sqlite_master WHERE type = 'table'").Rows.Count);
		}

		/// <summary>Opens the 1.82 file, whose update fails: the page shows the error and stays; the file is as it was.</summary>
		static void OpenFails(WelcomeControl page, TellaLinConnection connection, string file)
		{
			// The file bytes are kept to show that the failed update changed nothing at all.
			byte[] before = File.ReadAllBytes(file);
			AssistentControl next = null;
			// The failure shows exactly one message box, which is closed.
			Assert.Equal(1, Ui.Answering(() => next = Open(page, connection, file), message => message.Close()));
			Assert.Same(page, next);
			Assert.Equal(1.82, connection.PhysicalDatabaseVersion);
			Assert.Equal(before, File.ReadAllBytes(file));
		}

		[Fact]
		public void FailedUpdateLeavesTheFileAsItWasAndTheNextLoggingIsCommitted()
		{
			string file = Make182(false);
			TellaLinConnection connection = (TellaLinConnection)Factory.DatabaseProvider.CreateConnection();
			WelcomeControl page = new WelcomeControl();
			OpenFails(page, connection, file);

			TestDatabase updated = new TestDatabase();
			updated.Connection.ConnectionString = file;
			// Adding the missing current-user row lets the second attempt succeed on the same page
			// and connection.
			updated.Select("INSERT INTO TP_ANWENDER (Id, Anwender, Rechte) VALUES (@p1, @p2, 2)", user, Environment.UserName);
			Assert.Null(Open(page, connection, file));
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(connection, user, alpha, "Design");
			// The active entry is visible through a separate connection, which shows that logging
			// after the failed update is committed.
			Assert.Equal(1, updated.Select("SELECT ID FROM TP_ACTIVE_ENTRIES").Rows.Count);
		}

		[Fact]
		public void MissingScriptStopsTheUpdateBeforeTheDatabaseIsTouched()
		{
			string file = Make182();
			// The update191 script is looked up in SqlScripts next to the Factory assembly. Moving
			// it away makes the update stop before the file is changed.
			string script = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Factory).Assembly.CodeBase).LocalPath), "SqlScripts", "update191.SQLite.sql");
			File.Move(script, script + ".away");
			try
			{
				OpenFails(new WelcomeControl(), (TellaLinConnection)Factory.DatabaseProvider.CreateConnection(), file);
			}
			finally
			{
				// The script is moved back even if the assertions fail, so later tests can still
				// update.
				File.Move(script + ".away", script);
			}
		}
	}
}
