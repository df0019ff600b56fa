/*
 * Drives real Windows Forms dialogs, user controls and wizard pages against a TestDatabase.
 * Ui.Answering fills in and closes each form as it opens on the UI thread, and Ui.Field reaches
 * private controls by name. Each test checks a dialog's effect after the form closes, through the
 * Factory services or direct database reads. Control names such as txtPassword or cmdOk must
 * therefore stay as they are for the tests to find them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AraCrypt;
using PrilaVia.Windows;
using TellaLin.CommonDialogs;
using TellaLin.Dao;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Settings;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Flow.CreateDatabase;
using TellaLin.Flow.OpenDatabase;
using Xunit;

namespace TellaLin.Tests
{
	public class DialogTests
	{
		[Fact]
		public void PasswordDialogTakesOnlyTheRightPassword()
		{
			TestDatabase db = new TestDatabase();
			// The user is saved with the hash of the password, so the dialog finds a password
			// assigned when it loads from the database.
			db.User.Md5PassHash = Md5Crypt.ComputeHash("secret");
			Factory.UserService.SaveUser(db.Connection, db.User);

			using (QueryPasswordDialog dialog = new QueryPasswordDialog(db.Connection, db.User.Id))
			{
				Assert.True(dialog.IsPasswordAssigned);
				DialogResult result = DialogResult.None;
				// A wrong password opens a message box over the dialog, which is why two forms are
				// answered. The message box is closed and then the dialog too, so ShowDialog
				// returns without OK.
				int answered = Ui.Answering(() => result = dialog.ShowDialog(),
					form => { Ui.Field<TextBox>(form, "txtPassword").Text = "wrong"; Ui.Click(form, "cmdOk"); },
					message => { message.Close(); dialog.Close(); });
				Assert.Equal(2, answered);
				Assert.NotEqual(DialogResult.OK, result);
			}

			using (QueryPasswordDialog dialog = new QueryPasswordDialog(db.Connection, db.User.Id))
			{
				DialogResult result = DialogResult.None;
				Ui.Answering(() => result = dialog.ShowDialog(),
					form => { Ui.Field<TextBox>(form, "txtPassword").Text = "secret"; Ui.Click(form, "cmdOk"); });
				Assert.Equal(DialogResult.OK, result);
			}
		}

		[Fact]
		public void TypedProjectIsCreatedOnlyWhereInstantCreationIsAllowed()
		{
			TestDatabase db = new TestDatabase();
			ProjectSelectionControl refused = new ProjectSelectionControl();
			// With no project settings row, typing a name that matches no project leaves
			// SelectedProject null instead of creating it.
			refused.Initialize(db.Connection, db.User, Guid.Empty, true);
			refused.Text = "Gamma";
			Assert.Null(refused.SelectedProject);

			// Turning instant creation on in the settings table is not enough on its own: a
			// control initialized with false as the last argument still refuses to create the
			// typed project.
			db.Select("INSERT INTO TP_PROJECT_SETTINGS (ID, INSTANT_PROJECT_CREATION) VALUES (@p1, 1)", Guid.NewGuid());
			ProjectSelectionControl afterLogon = new ProjectSelectionControl();
			afterLogon.Initialize(db.Connection, db.User, Guid.Empty, false);
			afterLogon.Text = "Gamma";
			Assert.Null(afterLogon.SelectedProject);

			ProjectSelectionControl allowed = new ProjectSelectionControl();
			// The third argument preselects Alpha. Typing Gamma then creates and saves a new
			// project, which the service can load by its id.
			allowed.Initialize(db.Connection, db.User, db.Alpha.Id, true);
			Assert.Equal("Alpha", allowed.SelectedProject.ProjectName);
			allowed.Text = "Gamma";
			IProject created = allowed.SelectedProject;
			Assert.Equal("Gamma", Factory.ProjectService.LoadProject(db.Connection, created.Id).ProjectName);
			// Matching ignores case, so lower-case text selects the existing Alpha rather than
			// creating a second project.
			allowed.Text = "alpha";
			Assert.Equal(db.Alpha.Id, allowed.SelectedProject.Id);
		}

		[Fact]
		public void ChangeDialogWithoutActiveEntryShowsNeitherBreakNorGoOn()
		{
			TestDatabase db = new TestDatabase();
			bool breakVisible = true, goOnVisible = true;
			using (TellaLin.Watcher.Dialogs.ChangeProjectDialog dialog = new TellaLin.Watcher.Dialogs.ChangeProjectDialog(db.Connection, db.User.Id))
				Assert.Equal(1, Ui.Answering(() => dialog.ShowDialog(), form =>
				{
					// Any form other than the dialog is closed so the call cannot block, though
					// Answering would then count it and the test expects only one form.
					if (form != dialog)
					{
						form.Close();
						return;
					}
					// The button states are read while the dialog is shown, after its load code
					// has run, and the dialog is then cancelled so nothing is saved.
					breakVisible = Ui.Field<Button>(form, "cmdBreak").Visible;
					goOnVisible = Ui.Field<Button>(form, "cmdGoOn").Visible;
					form.DialogResult = DialogResult.Cancel;
				}));
			Assert.False(breakVisible);
			Assert.False(goOnVisible);
		}

		[Fact]
		public void HiddenTipStaysHidden()
		{
			TestDatabase db = new TestDatabase();
			// ShowTip is given no user id, so the test sets the connection's current user before
			// calling it.
			db.Connection.CurrentUserId = db.User.Id;
			int shown = Ui.Answering(() => TipOfTheDay.ShowTip(null, db.Connection, TipResources.Default),
				form => { Ui.Field<CheckBox>(form, "chkHide").Checked = true; Ui.Click(form, "cmdOk"); });
			Assert.Equal(1, shown);
			Assert.False(Factory.ConfigurationProvider.IsTipAllowedToShow(db.Connection, db.User.Id, "Default"));
			// Once the tip is hidden, ShowTip opens no form at all, so Answering counts zero.
			Assert.Equal(0, Ui.Answering(() => TipOfTheDay.ShowTip(null, db.Connection, TipResources.Default)));
		}

		[Fact]
		public void WatcherSettingsDialogSavesTheSettings()
		{
			TestDatabase db = new TestDatabase();
			using (WatcherOptionDialog dialog = new WatcherOptionDialog(db.Connection, db.User.Id, false))
			{
				// Every top-level label must be at least as tall as its text measured with word
				// wrap at the label's own width.
				foreach (Control label in dialog.Controls)
				{
					if (label is Label)
						Assert.True(label.Height >= TextRenderer.MeasureText(label.Text, label.Font, new System.Drawing.Size(label.Width, 0), TextFormatFlags.WordBreak).Height, label.Text);
				}
				Assert.Equal("A balloon at the icon", Ui.Field<ComboBox>(dialog, "cboToolTip").Items[2]);
				// The test ties combo index 2 to TpToolTip.BalloonTip after saving, so reordering
				// the items would fail it.
				Ui.Answering(() => dialog.ShowDialog(), form =>
				{
					Ui.Field<ComboBox>(form, "cboToolTip").SelectedIndex = 2;
					Ui.Field<NumericUpDown>(form, "numQuickDays").Value = 5;
					Ui.Field<CheckBox>(form, "chkAfterLogon").Checked = false;
					Ui.Click(form, "cmdOk");
				});
			}
			ITpWatcherSettings settings = Factory.ConfigurationProvider.LoadTpWatcherSettings(db.Connection, db.User.Id);
			Assert.Equal(TpToolTip.BalloonTip, settings.ToolTip);
			Assert.Equal(5, settings.NumberOfQuickSelectedDays);
			Assert.False(settings.ShowDialogAfterLogon);
		}

		[Fact]
		public void OpenWizardRefusesAMissingFileAndTakesADatabase()
		{
			TestDatabase db = new TestDatabase();
			WelcomeControl page = new WelcomeControl();
			TellaLinConnection connection = (TellaLinConnection)Factory.DatabaseProvider.CreateConnection();
			page.Tag = connection;
			// A file name that cannot exist yields one message box, and NextStep returns the same
			// page, so the wizard stays put.
			Ui.Field<TextBox>(page, "txtFile").Text = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
			AssistentControl next = null;
			Assert.Equal(1, Ui.Answering(() => next = page.NextStep(), message => message.Close()));
			Assert.Same(page, next);

			// For an existing database, NextStep returns null and sets the connection held in Tag
			// to that path.
			Ui.Field<TextBox>(page, "txtFile").Text = db.Connection.ConnectionString;
			Assert.Null(page.NextStep());
			Assert.Equal(db.Connection.ConnectionString, connection.ConnectionString);
		}

		[Fact]
		public void CreateWizardMakesADatabaseWhoseCreatorIsAdministrator()
		{
			CreateWelcomeControl page = new CreateWelcomeControl();
			TellaLinConnection connection = (TellaLinConnection)Factory.DatabaseProvider.CreateConnection();
			page.Tag = connection;
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
			Ui.Field<TextBox>(page, "txtFile").Text = file;
			// NextStep creates the database at the new path and returns null without opening any
			// form, since no answer is set up here.
			Assert.Null(page.NextStep());

			// IsDatabaseValid is called before the user lookup, and its result is not checked.
			Factory.DatabaseProvider.IsDatabaseValid(connection);
			IUser creator = Factory.UserService.GetCurrentUser(connection);
			// The creating user gets Administrator rights and a work model valid today.
			Assert.Equal(UserRights.Administrator, creator.Rights);
			Assert.NotNull(Factory.WorkModelService.GetWorkDayModel(connection, creator.Id, DateTime.Today));
		}
	}
}
