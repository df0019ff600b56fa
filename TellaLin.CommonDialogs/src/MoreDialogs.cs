/*
 * Each dialog builds on CommonDialog: its constructor loads the current values and lays them out
 * with AddRow, and its Accept override, run on OK, copies the controls back and returns false to
 * keep the dialog open. TipOfTheDay asks the configuration provider whether to show and records a
 * hidden tip. TimeEntryDialog writes the edits into the entry it was given. WatcherOptionDialog
 * saves through the configuration provider. LanguageSelection hands the chosen culture to the
 * client's localization provider.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using PrilaVia.Utils;
using TellaLin.ClientFacade;
using TellaLin.Dao;
using TellaLin.Dao.Settings;
using TellaLin.Dao.TimeEntries;
using TellaLin.Dao.Users;
using TellaLin.Facade;

namespace TellaLin.CommonDialogs
{
	/// <summary>The tips there are.</summary>
	public enum TipResources
	{
		Default
	}

	/// <summary>
	/// Shows the tip of the day unless the user hid it; "Do not show again" hides it.
	/// </summary>
	public class TipOfTheDay : CommonDialog
	{
		private readonly CheckBox chkHide = new CheckBox();

		/// <summary>
		/// Private, so it is only built inside ShowTip. The tip text is read under the key named
		/// after the enum member, e.g. "Default".
		/// </summary>
		private TipOfTheDay(TipResources tip)
		{
			Label text = new Label();
			text.Height = 60;
			text.Text = this.Reader.GetRegisteredString(this, tip.ToString());
			this.AddRow(null, text);
			this.chkHide.Text = this.Reader.GetRegisteredString(this, "DoNotShowAgain");
			this.AddRow(null, this.chkHide);
			// Only OK is shown.
			this.cmdCancel.Visible = false;
		}

		/// <summary>Shows the tip to the current user unless he hid it.</summary>
		public static void ShowTip(IWin32Window owner, ITellaLinConnection connection, TipResources tip)
		{
			Guid userId = connection.CurrentUserId;
			// Nothing is shown when the provider reports the tip as hidden for this user; the tip
			// key is the enum member name.
			if (!Factory.ConfigurationProvider.IsTipAllowedToShow(connection, userId, tip.ToString()))
				return;
			using (TipOfTheDay dialog = new TipOfTheDay(tip))
			{
				dialog.ShowDialog(owner);
				// The box is read after the dialog closes, whatever its result, so closing it any
				// way with the box ticked hides the tip.
				if (dialog.chkHide.Checked)
					Factory.ConfigurationProvider.HideTip(connection, userId, tip.ToString());
			}
		}
	}

	/// <summary>Where a time entry is edited.</summary>
	public enum TimeEntryContextEnumeration
	{
		/// <summary>The active entry of the logging.</summary>
		Logging
	}

	/// <summary>
	/// Edits a time entry: its logon time, project, task and break.
	/// </summary>
	public class TimeEntryDialog : CommonDialog
	{
		private readonly ITimeEntry entry;
		private readonly DateTimePicker dtpLogon = new DateTimePicker();
		private readonly ProjectSelectionControl projectSelection = new ProjectSelectionControl();
		private readonly ComboBox cboTask = new ComboBox();
		private readonly NumericUpDown numBreak = new NumericUpDown();

		/// <summary>Edits the given entry of the user.</summary>
		public TimeEntryDialog(ITellaLinConnection connection, Guid userId, ITimeEntry entry, TimeEntryContextEnumeration context, bool allowInstantProjects)
		{
			this.entry = entry;
			this.dtpLogon.Format = DateTimePickerFormat.Custom;
			this.dtpLogon.CustomFormat = "dd.MM.yyyy HH:mm";
			// The picker shows minutes only. If the dialog is confirmed, any seconds in the
			// original logon time are replaced by the picker's value.
			this.dtpLogon.Value = entry.LogonTime;
			this.AddRow("LogonTime", this.dtpLogon);
			this.AddRow("Project", this.projectSelection);
			// Initialize is called before the task box binds to TaskBinding on the next line.
			this.projectSelection.Initialize(connection, Factory.UserService.LoadUser(connection, userId), entry.ProjectId, allowInstantProjects);
			this.cboTask.DataSource = this.projectSelection.TaskBinding;
			this.cboTask.DisplayMember = "Description";
			this.AddRow("Task", this.cboTask);
			// Set once the form loads: until then the binding selects the project's first task.
			this.Load += delegate { this.cboTask.Text = entry.Description; };
			// The break is edited in minutes, from 0 up to 1440, one day.
			this.numBreak.Maximum = 24 * 60;
			// BreakTime100 holds hours, so 0.5 shows as 30 minutes. The result is rounded to whole
			// minutes, so 0.76 hours (45.6 minutes) shows as 46.
			this.numBreak.Value = (decimal)Math.Round(entry.BreakTime100 * 60);
			this.AddRow("BreakMinutes", this.numBreak);
		}

		/// <summary>The entry, with the edits taken on OK.</summary>
		public ITimeEntry TimeEntry
		{
			// This is the same object passed to the constructor. Edits are written into it only
			// when OK succeeds, so Cancel leaves it unchanged.
			get { return this.entry; }
		}

		/// <summary>Takes the edits when a project is chosen.</summary>
		protected override bool Accept()
		{
			// Without a project OK is refused and the dialog stays open.
			if (this.projectSelection.SelectedProject == null)
			{
				this.Inform("NoProjectSelected");
				return false;
			}
			this.entry.LogonTime = this.dtpLogon.Value;
			this.entry.ProjectId = this.projectSelection.SelectedProject.Id;
			this.entry.Description = this.cboTask.Text;
			// Turns minutes back into hours, e.g. 45 becomes 0.75.
			this.entry.BreakTime100 = (double)this.numBreak.Value / 60.0;
			return true;
		}
	}

	/// <summary>
	/// Shows and saves the user's watcher settings.
	/// </summary>
	public class WatcherOptionDialog : CommonDialog
	{
		private readonly ITellaLinConnection connection;
		private readonly Guid userId;
		private readonly ITpWatcherSettings settings;
		private readonly CheckBox chkAfterLogon = new CheckBox();
		private readonly CheckBox chkQuickSelection = new CheckBox();
		private readonly NumericUpDown numQuickDays = new NumericUpDown();
		private readonly ComboBox cboToolTip = new ComboBox();
		private readonly CheckBox chkRemind = new CheckBox();
		private readonly NumericUpDown numRemindMinutes = new NumericUpDown();
		private readonly CheckBox chkScreenSaver = new CheckBox();
		private readonly CheckBox chkBreakDialog = new CheckBox();
		private readonly NumericUpDown numOpacity = new NumericUpDown();
		/// <summary>
		/// The order here matches the order of the combo box items. Accept maps the selected index
		/// back through this array, so both must keep the same order.
		/// </summary>
		private static readonly TpToolTip[] toolTips = { TpToolTip.NonBooked, TpToolTip.MomentaryInformation, TpToolTip.BalloonTip, TpToolTip.InformationWindow };

		/// <summary>Shows the settings of the user.</summary>
		public WatcherOptionDialog(ITellaLinConnection connection, Guid userId, bool flag)
		{
			this.connection = connection;
			this.userId = userId;
			// The settings are loaded once. Accept changes this same object and saves it.
			this.settings = Factory.ConfigurationProvider.LoadTpWatcherSettings(connection, userId);
			this.AddRow("ShowDialogAfterLogon", this.chkAfterLogon).Checked = this.settings.ShowDialogAfterLogon;
			this.AddRow("EnableProjectQuickSelection", this.chkQuickSelection).Checked = this.settings.EnableProjectQuickSelection;
			this.numQuickDays.Maximum = 365;
			this.AddRow("NumberOfQuickSelectedDays", this.numQuickDays).Value = this.settings.NumberOfQuickSelectedDays;
			this.cboToolTip.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (TpToolTip toolTip in toolTips)
				this.cboToolTip.Items.Add(this.Reader.GetRegisteredString(this, toolTip.ToString()));
			// A stored tooltip kind missing from the array gives index -1, which leaves the box
			// with no selection.
			this.AddRow("ToolTip", this.cboToolTip).SelectedIndex = Array.IndexOf(toolTips, this.settings.ToolTip);
			this.AddRow("RemaindUser", this.chkRemind).Checked = this.settings.RemaindUserAfterTimeSpanActivated;
			this.numRemindMinutes.Maximum = 24 * 60;
			this.AddRow("RemaindUserAfterMinutes", this.numRemindMinutes).Value = this.settings.RemaindUserAfterMinutes;
			this.AddRow("RecordScreenSaverAsBreakTime", this.chkScreenSaver).Checked = this.settings.RecordScreenSaverAsBreakTime;
			this.AddRow("ShowDialogWhenTakingABreak", this.chkBreakDialog).Checked = this.settings.ShowDialogWhenTakingABreak;
			this.numOpacity.Minimum = 10;
			// Stored values below 10 are shown as 10, and are saved as 10 if OK is pressed.
			this.AddRow("OpaquenesInPercent", this.numOpacity).Value = Math.Max(10, this.settings.OpaquenesInPercent);
		}

		/// <summary>Saves the settings.</summary>
		protected override bool Accept()
		{
			this.settings.ShowDialogAfterLogon = this.chkAfterLogon.Checked;
			this.settings.EnableProjectQuickSelection = this.chkQuickSelection.Checked;
			this.settings.NumberOfQuickSelectedDays = (int)this.numQuickDays.Value;
			// With no selection the stored tooltip kind is kept.
			if (this.cboToolTip.SelectedIndex >= 0)
				this.settings.ToolTip = toolTips[this.cboToolTip.SelectedIndex];
			this.settings.RemaindUserAfterTimeSpanActivated = this.chkRemind.Checked;
			this.settings.RemaindUserAfterMinutes = (int)this.numRemindMinutes.Value;
			this.settings.RecordScreenSaverAsBreakTime = this.chkScreenSaver.Checked;
			this.settings.ShowDialogWhenTakingABreak = this.chkBreakDialog.Checked;
			this.settings.OpaquenesInPercent = (int)this.numOpacity.Value;
			// Saving happens inside Accept, so it runs only on OK. Accept always returns true.
			Factory.ConfigurationProvider.SaveTpWatcherSettings(this.connection, this.userId, this.settings);
			return true;
		}
	}

	/// <summary>
	/// Lets the user choose one of the cultures whose texts ship in the locale folder; OK keeps
	/// it as the chosen culture.
	/// </summary>
	public class LanguageSelection : CommonDialog
	{
		private readonly ComboBox cboLanguage = new ComboBox();

		/// <summary>Lists the cultures shipped.</summary>
		public LanguageSelection()
		{
			this.cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboLanguage.DisplayMember = "NativeName";
			List<CultureInfo> cultures = new List<CultureInfo>();
			// Each subfolder of the locale directory is taken as one culture, and its folder name
			// is passed to CultureInfo as the culture name. Without the directory the list stays
			// empty.
			if (Directory.Exists(PrilaVia.Windows.Localization.BaseDirectoryReader))
			{
				foreach (string folder in Directory.GetDirectories(PrilaVia.Windows.Localization.BaseDirectoryReader))
					cultures.Add(new CultureInfo(Path.GetFileName(folder)));
			}
			foreach (CultureInfo culture in cultures)
			{
				this.cboLanguage.Items.Add(culture);
				// A culture is selected when its name equals the UI culture's two-letter language,
				// e.g. folder "en" under en-US. Otherwise the first culture stays selected. A
				// folder named with a region, such as "de-CH", never matches.
				if (culture.Name == CultureInfo.CurrentUICulture.TwoLetterISOLanguageName || this.cboLanguage.SelectedIndex < 0)
					this.cboLanguage.SelectedItem = culture;
			}
			this.AddRow("Language", this.cboLanguage);
		}

		/// <summary>Keeps the chosen culture.</summary>
		protected override bool Accept()
		{
			CultureInfo culture = this.cboLanguage.SelectedItem as CultureInfo;
			// An empty list leaves no selection, so OK keeps the dialog open and nothing is
			// stored.
			if (culture == null)
				return false;
			ClientFactory.LocalizationProvider.CurrentCultureInfo = culture;
			return true;
		}
	}
}
