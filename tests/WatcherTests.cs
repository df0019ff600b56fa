/*
 * Drives the tray watcher against a test database by calling its menu handlers through reflection,
 * the way its menu would, then checks the stored logging state, the active entry and the finished
 * rows. Start saves the user's dialog settings, hides the default tip, sets the thread principal
 * and runs InitialLoad before a test touches the watcher. State, Active and Finished query the
 * database on every access, so each assertion sees the effect of the call just before it. Dialogs
 * the watcher opens are answered by callbacks given to Ui.Answering, and tests check its result as
 * the number of dialogs answered.
 */
using System;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TellaLin.CommonDialogs;
using TellaLin.Dao.Enums;
using TellaLin.Dao.Security;
using TellaLin.Dao.Settings;
using TellaLin.Dao.TimeEntries;
using TellaLin.Facade;
using TellaLin.Interfaces;
using TellaLin.Watcher;
using Xunit;

namespace TellaLin.Tests
{
	/// <summary>The Watcher on a fresh database, its menu jobs called as the menu calls them.</summary>
	public class WatcherTests
	{
		/// <summary>
		/// xUnit builds a new instance of the class for each test, so every test gets its own fresh
		/// database.
		/// </summary>
		readonly TestDatabase db = new TestDatabase();

		/// <summary>
		/// The break dialog is switched off, and the default tip is hidden, so the only dialogs
		/// that open are the ones a test answers. The principal is set before the watcher is
		/// created, so the watcher starts as the test user.
		/// </summary>
		WatcherNotification Start(bool afterLogonDialog)
		{
			ITpWatcherSettings settings = Factory.ConfigurationProvider.LoadTpWatcherSettings(db.Connection, db.User.Id);
			settings.ShowDialogAfterLogon = afterLogonDialog;
			settings.ShowDialogWhenTakingABreak = false;
			Factory.ConfigurationProvider.SaveTpWatcherSettings(db.Connection, db.User.Id, settings);
			Factory.ConfigurationProvider.HideTip(db.Connection, db.User.Id, TipResources.Default.ToString());
			Thread.CurrentPrincipal = new TellaLinPrincipal(db.User, new TellaLinIdentity(db.User));
			WatcherNotification watcher = new WatcherNotification();
			watcher.Connection = db.Connection;
			watcher.InitialLoad();
			return watcher;
		}

		/// <summary>
		/// GetMethod searches both public and non-public instance methods by name. A missing name
		/// makes Invoke fail on null, and an overloaded name throws AmbiguousMatchException.
		/// Unwrapping TargetInvocationException makes the handler's own exception reach the test.
		/// </summary>
		static void Call(WatcherNotification watcher, string method, params object[] args)
		{
			try
			{
				typeof(WatcherNotification).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(watcher, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// This is the state stored in the database, not the watcher's own loggingState field,
		/// which the test for the minute update reads separately.
		/// </summary>
		TimeEntryLoggingState State
		{
			get { return Factory.TimeEntryLoggingService.GetUserLoggingState(db.Connection, db.User.Id); }
		}

		IActiveTimeEntry Active
		{
			get { return Factory.TimeEntryLoggingService.LoadActiveTimeEntry(db.Connection, db.User.Id); }
		}

		/// <summary>
		/// Counts every row in TP_ENTRIES. The tests expect a running entry not to appear here, so
		/// the count equals the number of ended entries.
		/// </summary>
		int Finished
		{
			get { return db.Select("SELECT ID FROM TP_ENTRIES").Rows.Count; }
		}

		/// <summary>
		/// The returned callback fills the dialog's project control and task combo, found by their
		/// field names, then clicks the named button.
		/// </summary>
		static Action<Form> Choose(string project, string task, string button)
		{
			return form =>
			{
				Ui.Field<CommonDialogs.ProjectSelectionControl>(form, "projectSelection").Text = project;
				Ui.Field<ComboBox>(form, "cboTasks").Text = task;
				Ui.Click(form, button);
			};
		}

		[Fact]
		public void AfterLogonDialogStartsTheChosenProjectAndTask()
		{
			using (WatcherNotification watcher = Start(true))
			{
				Ui.Answering(watcher.FirstStart, Choose("Alpha", "Design", "cmdOk"));
				Assert.Equal(TimeEntryLoggingState.InProgress, State);
				Assert.Equal("Alpha", Active.ProjectName);
				Assert.Equal("Design", Active.Description);
			}
		}

		[Fact]
		public void AfterLogonDialogWithoutProjectAsksForOne()
		{
			using (WatcherNotification watcher = Start(true))
			{
				Form dialog = null;
				// The first callback keeps the selection dialog, because the message callback must
				// cancel it after closing the message that an OK without a project brings up.
				int answered = Ui.Answering(watcher.FirstStart,
					form => { dialog = form; Ui.Click(form, "cmdOk"); },
					message => { message.Close(); Ui.Click(dialog, "cmdCancel"); });
				Assert.Equal(2, answered);
				Assert.Equal(TimeEntryLoggingState.StandBy, State);
			}
		}

		[Fact]
		public void ChangeProjectEndsTheEntryAndStartsTheChosenOne()
		{
			using (WatcherNotification watcher = Start(false))
			{
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Alpha.Id, "Design");
				// Handlers take a sender and EventArgs, so the watcher is passed as the sender.
				Ui.Answering(() => Call(watcher, "OnChangeProject", watcher, EventArgs.Empty), Choose("Beta", "Support", "cmdOk"));
				Assert.Equal("Beta", Active.ProjectName);
				Assert.Equal("Support", Active.Description);
				// The one finished row is the Alpha entry that the change ended.
				Assert.Equal(1, Finished);
			}
		}

		[Fact]
		public void ChangeDialogBreakAndEndYourBreak()
		{
			using (WatcherNotification watcher = Start(false))
			{
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Alpha.Id, "Design");
				ITpWatcherSettings settings = Factory.ConfigurationProvider.LoadTpWatcherSettings(db.Connection, db.User.Id);
				settings.ShowDialogWhenTakingABreak = true;
				Factory.ConfigurationProvider.SaveTpWatcherSettings(db.Connection, db.User.Id, settings);
				// The entry and the setting were changed directly in the database, so the watcher
				// is refreshed before its handler runs.
				Call(watcher, "UpdateLoggingState");

				// Unknwon is only the starting value: if the break dialog never opens, the
				// assertion below fails.
				TimeEntryLoggingState duringBreak = TimeEntryLoggingState.Unknwon;
				Ui.Answering(() => Call(watcher, "OnChangeProject", watcher, EventArgs.Empty),
					form => Ui.Click(form, "cmdBreak"),
					breakDialog => { duringBreak = State; Ui.Click(breakDialog, "cmdEndBreak"); });
				Assert.Equal(TimeEntryLoggingState.WorkTimePaused, duringBreak);
				Assert.Equal(TimeEntryLoggingState.InProgress, State);
				// A positive BreakTime100 shows the break was recorded on the entry that was
				// resumed.
				Assert.True(Active.BreakTime100 > 0);
			}
		}

		[Fact]
		public void MenuBreakGoOnEndAndCancel()
		{
			using (WatcherNotification watcher = Start(false))
			{
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Alpha.Id, "Design");
				Call(watcher, "UpdateLoggingState");
				Call(watcher, "OnBeginBreak", watcher, EventArgs.Empty);
				Assert.Equal(TimeEntryLoggingState.WorkTimePaused, State);
				Call(watcher, "OnCommitBreak", watcher, EventArgs.Empty);
				Assert.Equal(TimeEntryLoggingState.InProgress, State);

				Call(watcher, "OnStopLogging", watcher, EventArgs.Empty);
				Assert.Equal(TimeEntryLoggingState.StandBy, State);
				Assert.Equal(1, Finished);

				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Beta.Id, null);
				// Answering No keeps the Beta entry running. Answering Yes cancels it without
				// adding a finished row, so the count stays at the one row from the stop above.
				Ui.Answering(() => Call(watcher, "OnCancelLogging", watcher, EventArgs.Empty), question => Ui.Click(question, "No"));
				Assert.Equal(TimeEntryLoggingState.InProgress, State);
				Ui.Answering(() => Call(watcher, "OnCancelLogging", watcher, EventArgs.Empty), question => Ui.Click(question, "Yes"));
				Assert.Equal(TimeEntryLoggingState.StandBy, State);
				Assert.Equal(1, Finished);
			}
		}

		[Fact]
		public void ModifyEntryKeepsTheEditedLogonTimeAndTheTask()
		{
			using (WatcherNotification watcher = Start(false))
			{
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Alpha.Id, "Design");
				// Today at 07:00, set on the dialog's logon picker.
				DateTime earlier = DateTime.Today.AddHours(7);
				Ui.Answering(() => Call(watcher, "OnModifyTimeEntry", watcher, EventArgs.Empty), form =>
				{
					Ui.Field<DateTimePicker>(form, "dtpLogon").Value = earlier;
					Ui.Click(form, "cmdOk");
				});
				Assert.Equal(earlier, Active.LogonTime);
				Assert.Equal("Design", Active.Description);
			}
		}

		[Fact]
		public void QuickSelectionStartsTheLastUsedProject()
		{
			// Logging on Beta is started and ended before the watcher exists, so Beta with its
			// task Support is on record as last used.
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Beta.Id, "Support");
			Factory.TimeEntryLoggingService.EndLogging(db.Connection, db.User.Id);
			using (WatcherNotification watcher = Start(false))
			{
				ToolStripMenuItem item = new ToolStripMenuItem();
				// The menu item's Tag carries the project, just as a quick selection entry would.
				// Beta is the only project used so far, so it is first in the list.
				item.Tag = Factory.ProjectService.SearchProjectsLastUsedByUser(db.Connection, db.User.Id, 14)[0];
				Call(watcher, "OnQuickChangeProject", item, EventArgs.Empty);
				Assert.Equal("Beta", Active.ProjectName);
				Assert.Equal("Support", Active.Description);
			}
		}

		[Fact]
		public void OverdueEntryIsCancelledAtStart()
		{
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Alpha.Id, "Design");
			IActiveTimeEntry entry = Active;
			// The entry's logon time is moved two days back. At first start, one information
			// message is closed, and the entry is dropped without writing a finished row.
			entry.LogonTime = DateTime.Now.AddDays(-2);
			Factory.TimeEntryLoggingService.SaveActiveTimeEntry(db.Connection, entry);
			using (WatcherNotification watcher = Start(false))
			{
				Assert.Equal(1, Ui.Answering(watcher.FirstStart, information => information.Close()));
				Assert.Null(Active);
				Assert.Equal(0, Finished);
			}
		}

		[Fact]
		public void UnlockAfterSixHoursEndsTheEntryAtTheLockTime()
		{
			using (WatcherNotification watcher = Start(false))
			{
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Alpha.Id, "Design");
				// The private lock time is set seven hours back, so UnlockSession sees a long
				// lock. The finished entry's LOGOFF must equal the lock time, not the time of
				// unlocking.
				DateTime locked = DateTime.Now.AddHours(-7);
				typeof(WatcherNotification).GetField("sessionLocked", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(watcher, locked);
				Call(watcher, "UnlockSession");
				DataRow finished = db.Select("SELECT LOGOFF FROM TP_ENTRIES").Rows[0];
				Assert.Equal(locked, (DateTime)finished["LOGOFF"]);
			}
		}

		[Fact]
		public void ScreenSaverCountsAsBreak()
		{
			using (WatcherNotification watcher = Start(false))
			{
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Alpha.Id, "Design");
				Call(watcher, "UpdateLoggingState");
				Call(watcher, "OnScreenSaverChange", TellaLin.Watcher.Threads.ScreenSaverState.ScreenSaverActivated);
				Assert.Equal(TimeEntryLoggingState.WorkTimePaused, State);
				Call(watcher, "OnScreenSaverChange", TellaLin.Watcher.Threads.ScreenSaverState.ScreenSaverDisabled);
				Assert.Equal(TimeEntryLoggingState.InProgress, State);
			}
		}

		[Fact]
		public void MinuteUpdateFromItsThreadIsAppliedOnTheUiThread()
		{
			using (WatcherNotification watcher = Start(false))
			{
				// The watcher's shown state is made StandBy first, and only then is logging
				// started in the database, so a later change of the field can only come from
				// OnUpdateContext.
				Call(watcher, "UpdateLoggingState");
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(db.Connection, db.User.Id, db.Alpha.Id, "Design");
				FieldInfo shownState = typeof(WatcherNotification).GetField("loggingState", BindingFlags.Instance | BindingFlags.NonPublic);
				Thread timer = new Thread(() => Call(watcher, "OnUpdateContext"));
				timer.IsBackground = true;
				timer.Start();
				// This thread pumps no messages yet, so the update waits for it.
				Assert.False(timer.Join(1000));
				Assert.Equal(TimeEntryLoggingState.StandBy, shownState.GetValue(watcher));
				// Pumping messages lets the marshalled update run. The loop stops when the worker
				// thread ends, or after 30 seconds.
				DateTime until = DateTime.Now.AddSeconds(30);
				while (timer.IsAlive && DateTime.Now < until)
					Application.DoEvents();
				Assert.Equal(TimeEntryLoggingState.InProgress, shownState.GetValue(watcher));
			}
		}

		[Fact]
		public void StartWithAFailingUserLookUpGrantsNoRights()
		{
			// Renaming the user table through Select makes the user look-up fail during
			// InitialLoad. The principal starts as a View-only user, and it must not gain the
			// TimeAdmin role.
			db.Select("ALTER TABLE TP_ANWENDER RENAME TO TP_ANWENDER_GONE");
			TellaLin.Dao.Users.UserStub viewer = new TellaLin.Dao.Users.UserStub();
			viewer.Rights = TellaLin.Dao.Users.UserRights.View;
			Thread.CurrentPrincipal = new TellaLinPrincipal(viewer, new TellaLinIdentity(viewer));
			using (WatcherNotification watcher = new WatcherNotification())
			{
				watcher.Connection = db.Connection;
				Assert.ThrowsAny<Exception>(() => Ui.Answering(watcher.InitialLoad));
				Assert.False(Thread.CurrentPrincipal.IsInRole("TimeAdmin"));
			}
		}

		[Fact]
		public void PrincipalSwitchesToAnotherUserAfterHisPassword()
		{
			// The second user gets a password hash, so the password dialog opened by /principal
			// can accept "pass". Afterwards both the identity and the principal must be that user.
			TellaLin.Dao.Users.IUser other = Factory.UserService.CreateUser(db.Connection, "other");
			other.Md5PassHash = AraCrypt.Md5Crypt.ComputeHash("pass");
			Factory.UserService.SaveUser(db.Connection, other);
			using (WatcherNotification watcher = Start(false))
			{
				Ui.Answering(() => watcher.ParseParameters(new[] { "/principal", "other" }), form =>
				{
					Ui.Field<TextBox>(form, "txtPassword").Text = "pass";
					Ui.Click(form, "cmdOk");
				});
				Assert.Equal(other.Id, TellaLin.Utils.ApplicationHelper.Identity.Value);
				Assert.Equal(other.Id, TellaLin.Utils.ApplicationHelper.Principal.Value);
			}
		}

		/// <summary>
		/// Makes the test user an administrator and adds a licence valid only until yesterday.
		/// </summary>
		void ExpireLicence()
		{
			db.User.Rights = TellaLin.Dao.Users.UserRights.Administrator;
			Factory.UserService.SaveUser(db.Connection, db.User);
			db.Select("INSERT INTO TP_LICENSES (ID, VALID_UNTIL) VALUES (@p1, @p2)", Guid.NewGuid(), DateTime.Today.AddDays(-1));
		}

		[Fact]
		public void ExpiredLicenceDowngradesADatabaseChosenInTheWizard()
		{
			// One full start runs and is disposed first, so the settings and the hidden tip saved
			// by Start are in the database before the licence expires.
			Start(false).Dispose();
			ExpireLicence();
			using (WatcherNotification watcher = new WatcherNotification())
			{
				// A new connection from the provider is used, so FirstStart opens the connection
				// wizard. The wizard's page is given the test database and moved on, and the
				// expired-licence message is closed, which makes two dialogs.
				watcher.Connection = Factory.DatabaseProvider.CreateConnection();
				watcher.InitialLoad();
				Assert.Equal(2, Ui.Answering(watcher.FirstStart, wizard =>
				{
					Ui.Field<TextBox>(Ui.Field<PrilaVia.Windows.AssistentControl>(wizard, "currentShownControl"), "txtFile").Text = db.Connection.ConnectionString;
					Ui.Click(wizard, "cmdNext");
				}, expired => expired.Close()));
				Assert.Equal(db.Connection.ConnectionString, watcher.Connection.ConnectionString);
				// Under the expired licence the principal keeps View but loses TimeAdmin, although
				// the user was saved as administrator.
				Assert.True(Thread.CurrentPrincipal.IsInRole("View"));
				Assert.False(Thread.CurrentPrincipal.IsInRole("TimeAdmin"));
			}
		}

		[Fact]
		public void IdentityIsRefusedUnderAnExpiredLicence()
		{
			ExpireLicence();
			Factory.UserService.SaveUser(db.Connection, Factory.UserService.CreateUser(db.Connection, "somebody"));
			Thread.CurrentPrincipal = new TellaLinPrincipal(db.User, new TellaLinIdentity(db.User));
			using (WatcherNotification watcher = new WatcherNotification())
			{
				watcher.Connection = db.Connection;
				Assert.Throws<NoSufficientRightsException>(() =>
					Ui.Answering(() => watcher.ParseParameters(new[] { "/identity", "somebody" }), expired => expired.Close(), refused => refused.Close()));
				Assert.Equal(db.User.Id, TellaLin.Utils.ApplicationHelper.Identity.Value);
			}
		}

		[Fact]
		public void CancelledWizardLeavesTheConnectionAsItWas()
		{
			TellaLin.Dao.ITellaLinConnection empty = Factory.DatabaseProvider.CreateConnection();
			TellaLin.Dao.ITellaLinConnection kept = null;
			Form wizard = null;
			// The wizard is given a path that does not exist. After the resulting message, the
			// wizard itself is closed, and neither the returned connection nor the one passed in
			// may have been filled.
			Ui.Answering(() => kept = TellaLin.Xtras.TellaLinHelper.EstablishNewConnection(null, empty), form =>
			{
				wizard = form;
				Ui.Field<TextBox>(Ui.Field<PrilaVia.Windows.AssistentControl>(wizard, "currentShownControl"), "txtFile").Text = "/nowhere/missing.db";
				Ui.Click(wizard, "cmdNext");
			}, missing => { missing.Close(); wizard.Close(); });
			Assert.True(kept.IsEmpty);
			Assert.True(empty.IsEmpty);
		}

		[Fact]
		public void StartEndsWhenNoDatabaseIsChosen()
		{
			typeof(TellaLin.Xtras.TellaLinHelper).GetField("isInitialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
			// Main runs on its own STA thread, which Windows Forms dialogs need, so the test
			// thread can wait on it with a limit.
			Thread start = new Thread(() =>
			{
				Thread.CurrentPrincipal = new TellaLinPrincipal(db.User, new TellaLinIdentity(db.User));
				Ui.Answering(() => Program.Main(new string[0]));
			});
			start.SetApartmentState(ApartmentState.STA);
			start.Start();
			bool ended = start.Join(TimeSpan.FromSeconds(60));
			// A hanging start is aborted, so the test fails instead of blocking the run.
			if (!ended)
				start.Abort();
			Assert.True(ended);
		}

		[Fact]
		public void IdentityIsRefusedWithoutAdminRights()
		{
			using (WatcherNotification watcher = Start(false))
			{
				// The test user is not an administrator, so /identity shows one message and then
				// throws.
				Assert.Throws<NoSufficientRightsException>(() =>
					Ui.Answering(() => watcher.ParseParameters(new[] { "/identity", "somebody" }), message => message.Close()));
			}
		}
	}
}
