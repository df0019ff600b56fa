/*
 * Shows a tray icon that tracks a user's work-time logging against a TellaLin database connection,
 * and turns clicks, timers and Windows session events into start, break, resume and end calls on
 * the time-entry logging service. The constructor takes the default connection and registers
 * command-line handlers. InitialLoad then checks connection, password, license and rights and
 * subscribes to system events, and FirstStart connects if needed and begins logging.
 * UpdateLoggingState reads the user's state from the service and, when the state or the active
 * entry changes, SetupContext redraws the icon and rebuilds the context menu. Timer threads and
 * event handlers call back into this class and guard themselves with the shared static lock
 * through Monitor.TryEnter, so a busy callback is skipped instead of waiting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using PrilaVia.Utils;
using PrilaVia.Windows;
using TellaLin.ClientFacade;
using TellaLin.CommonDialogs;
using TellaLin.Dao;
using TellaLin.Dao.Core;
using TellaLin.Dao.Enums;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Settings;
using TellaLin.Dao.TimeEntries;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Interfaces.Core;
using TellaLin.Interfaces.DatabaseProvider;
using TellaLin.Interfaces.UserService;
using TellaLin.Utils;
using TellaLin.Watcher.Dialogs;
using TellaLin.Watcher.Properties;
using TellaLin.Watcher.Threads;
using TellaLin.Xtras;
using TellaLin.Interfaces;
using Microsoft.Win32;
using System.Diagnostics;
using TellaLin.Interfaces.TimeEntrfyLoggingService;

namespace TellaLin.Watcher
{
	/// <summary>
	/// The CommandLine base supplies AddArgument and ParseParameters. IWin32Window lets the
	/// instance pass itself as owner to dialogs and message boxes through Handle.
	/// </summary>
	public class WatcherNotification : CommandLine, IDisposable, IWin32Window
	{
		/// <summary>
		/// Used by UnlockSession: if the session stayed locked for longer than this many hours, the
		/// running entry is ended at the lock time and logging is started again.
		/// </summary>
		const int HOURS_OF_INACTIVITY_BEFORE_START_NEW_TIME_ENTRY = 6;

		NotifyIcon notifyIcon;
		ContextMenuStrip contextMenu;
		/// <summary>
		/// The one modal dialog currently shown, or null. CanShowDialog is true only while this is
		/// null, so menu clicks, timers and events do not stack dialogs, and a tray click brings
		/// this dialog to the front instead.
		/// </summary>
		Form openedDialog;
		readonly PrilaVia.Windows.ReadLocalization reader = PrilaVia.Windows.Localization.Singleton.GetReader(Path.GetFileNameWithoutExtension(Application.ExecutablePath));
		/// <summary>
		/// The quick-selection list the current menu was built from, or null when quick selection
		/// is off. InitializeMenu compares it with a fresh list to decide between rebuilding the
		/// menu and only updating check marks.
		/// </summary>
		List<ILastUsedProject> lastUsedProjects;
		/// <summary>
		/// Maps a project id to its top-level quick-selection menu item. The task descriptions of
		/// that project hang below it as drop-down items.
		/// </summary>
		Dictionary<Guid, ToolStripMenuItem> quickMenuItems;
		ToolStripMenuItem menuItem_takeABreak;
		ToolStripMenuItem menuItem_cancelLogging;
		ToolStripMenuItem menuItem_goOn;
		ToolStripMenuItem menuItem_watcherSettings;
		ToolStripMenuItem menuItem_modifyEntry;
		ToolStripMenuItem menuItem_changeProject;
		ToolStripMenuItem menuItem_endLogging;
		ToolStripMenuItem menuItem_switchWindowFixing;
		ToolStripItem menuItem_loggingLine;
		WatcherInformationForm infoForm;
		/// <summary>
		/// One day. CheckOverdueEntry cancels an active entry whose duration is longer than this.
		/// </summary>
		static readonly TimeSpan singleDayTimeSpan = new TimeSpan(1, 0, 0, 0);

		/// <summary>
		/// Marker argument type. ShowChangeProjectDialog tests for it to tell a dialog opened by
		/// the reminder timer from one opened by the user.
		/// </summary>
		private class RemainderArgs : System.EventArgs
		{
			public RemainderArgs()
			{
			}
		}

		/// <summary>
		/// Keys looked up through reader.GetRegisteredString for menu texts, tooltips and messages.
		/// Some calls pass the enum value and others its ToString().
		/// </summary>
		enum Resources
		{
			ExitWatcher,
			CancelLogging,
			EndLogging,
			WatcherSettings,
			GoOn,
			TakeABreak,
			ModifyEntry,
			ChangeProject,
			SwitchWindowFixing,
			StartTellaLin,
			CancelLoggingQuestion,
			ToolTip_NotActivated,
			ToolTip_Project,
			ToolTip_Pause,
			ToolTip_Working,
			EntryIsTooLong
		}

		/// <summary>
		/// UpdateLoggingState finds this control again through Control.FromHandle to marshal
		/// updates onto the thread that created it.
		/// </summary>
		readonly IntPtr handle = new Control().Handle; // a window of its own: Mono's MessageBox needs its owner to be a control
		ITpWatcherSettings settings;
		/// <summary>
		/// Time of the last lock or remote disconnect. DateTime.MinValue means no lock is pending,
		/// and UnlockSession resets it to that value after every unlock.
		/// </summary>
		DateTime sessionLocked = DateTime.MinValue;
		/// <summary>
		/// Cached state that drives the icon and menu. Only UpdateLoggingState assigns it, and only
		/// when something changed.
		/// </summary>
		TimeEntryLoggingState loggingState = TimeEntryLoggingState.StandBy;
		/// <summary>
		/// The timer threads are null while they are not running. SetBackgroundThreadState creates
		/// them, and the two Cancel… methods stop them and set the fields back to null.
		/// </summary>
		RemainderThread remainderThread;
		RemainderThread infoFormThread;
		ScreenSaverThread screenSaverThread;
		RemainderThread updateTpWatcherThread;
		WaitUntilBreakTimeThread waitUntilBreakTimeThread;
		ITellaLinConnection connection;
		/// <summary>
		/// Static, so the lock is shared by every instance. Callbacks take it with TryEnter and
		/// return at once if it is held, instead of blocking a UI or timer thread.
		/// </summary>
		static object thisLock = new object();
		/// <summary>
		/// The raw arguments, kept so OnStartTellaLin can pass the same arguments on to the client
		/// program.
		/// </summary>
		string[] commandLineArguments;
		IActiveTimeEntry activeTimeEntry;
		/// <summary>
		/// Throttles OnUpdateNotificationText so the tooltip text is rebuilt at most once every
		/// three seconds.
		/// </summary>
		DateTime lastNotificationUpdate = DateTime.MinValue;

		#region WatcherNotification (constructor)
		/// <summary>
		/// Initialisiert eine neue Instanz der WatcherNotification-Klasse mit Default-Werten.
		/// </summary>
		public WatcherNotification()
		{
			// The default connection may be null or empty. InitializeContext and FirstStart handle
			// both cases.
			Connection = TellaLin.ClientFacade.ClientFactory.TpClientGuiProvider.GetDefaultConnection();
			// Registers the /identity and /principal handlers. This must happen before
			// ParseParameters, which dispatches to them.
			InitializeParameters();
		}
		#endregion

		/// <summary>
		/// InitializeContext creates the notify icon and the principal first. System events are
		/// subscribed only afterwards, because their handlers reach BeginLogging and SetupContext,
		/// which use both.
		/// </summary>
		public void InitialLoad()
		{
			InitializeContext();
			RegisterForSystemEvents();
		}

		void RegisterForSystemEvents()
		{
			SystemEvents.EventsThreadShutdown += OnEventsThreadShutdown;
			SystemEvents.PowerModeChanged += OnPowerModeChanged;
			SystemEvents.SessionEnding += OnSessionEnding;
			SystemEvents.SessionEnded += OnSessionEnded;

			// The SessionSwitch subscription is wrapped on its own, so a failure is only logged as
			// a warning. In that case lock and unlock tracking stays off while the other
			// subscriptions remain in place.
			try
			{
				SystemEvents.SessionSwitch += OnSessionSwitch;
			}
			catch (Exception e)
			{
				Factory.TechLogService.LogWarning(GetType(), e.Message);
			}


		}

		void UnregisterFromSystemEvents()
		{
			SystemEvents.EventsThreadShutdown -= OnEventsThreadShutdown;
			SystemEvents.PowerModeChanged -= OnPowerModeChanged;
			SystemEvents.SessionEnding -= OnSessionEnding;
			SystemEvents.SessionEnded -= OnSessionEnded;

			try
			{
				SystemEvents.SessionSwitch -= OnSessionSwitch;
			}
			catch (Exception e)
			{
				Factory.TechLogService.LogWarning(GetType(), e.Message);
			}
		}

		#region InitializeContext
		/// <summary>
		/// Validates the connection, then sets up the principal, the notify icon, the license and
		/// the password. A web-server connection first asks for its service password. If the
		/// availability check throws, the connection is replaced by a newly created one. The method
		/// ends by throwing NoSufficientRightsException when the current thread principal lacks the
		/// View role, and this check also runs when there is no connection at all.
		/// </summary>
		public void InitializeContext()
		{
			if (Connection != null && !Connection.IsEmpty)
			{
				if (Connection.TpDatabaseType == TpDatabaseType.WebServer)
				{
					using (QueryWebServicePasswordDialog queryPassword = new QueryWebServicePasswordDialog(Connection))
						queryPassword.ShowDialog(this);
				}

				try
				{
					// The return value is ignored; only an exception from the check leads to the
					// replacement below.
					Factory.DatabaseProvider.IsDatabaseAvailable(Connection);
				}
				catch (Exception e)
				{
					Connection = Factory.DatabaseProvider.CreateConnection();
					Factory.TechLogService.LogWarning(GetType(), "No connection, ", e.Message);
				}
			}

			if (IsConnected)
				ApplicationHelper.InitTellaLinPrincipal(Connection);

			// The icon is created whether or not a connection exists. MouseUp handles clicks and
			// MouseMove refreshes the tooltip text.
			notifyIcon = new NotifyIcon();
			notifyIcon.MouseUp += OnClickNotification;
			notifyIcon.MouseMove += OnUpdateNotificationText;

			{
				if (IsConnected)
				{
					Factory.DatabaseProvider.IsDatabaseValid(Connection);
					TellaLinHelper.CheckLicense(this, Connection, ApplicationHelper.Identity.Value, Factory.TpClientLicensingService, UserRights.View);

					QueryPasswordDialog queryPassword = new QueryPasswordDialog(Connection, ApplicationHelper.Principal.Value);
					try
					{
						// The dialog is shown only if the user has a password. Any result other
						// than OK downgrades the principal to no rights, which makes the View
						// check below throw.
						if (queryPassword.IsPasswordAssigned && queryPassword.ShowDialog(this) != DialogResult.OK)
							ApplicationHelper.DowngradePrincipal(UserRights.None);
					}
					finally
					{
						if (queryPassword != null)
							queryPassword.Dispose();
					}
				}

				if (!System.Threading.Thread.CurrentPrincipal.IsInRole("View"))
					throw new NoSufficientRightsException(NoSufficientRightsException.WhatDoDo.Start, UserRights.View);
			}
		}
		#endregion

		#region InitializeMenu
		/// <summary>
		/// Reloads the watcher settings on every call, with null when not connected, and rebuilds
		/// the menu only when needed. It returns early when quick selection is off, a menu exists
		/// and no quick list was shown before. It only refreshes check marks when quick selection
		/// is on and the project ids equal the shown ones. Otherwise it disposes the old menu and
		/// builds a new one. Example: quick selection switched off while a list was shown gives a
		/// non-null old list, so the menu is rebuilt without quick items and the list becomes null.
		/// </summary>
		void InitializeMenu()
		{
			bool isConnected = IsConnected && ApplicationHelper.Identity != null;
			settings = isConnected ?
				Factory.ConfigurationProvider.LoadTpWatcherSettings(Connection, ApplicationHelper.Principal.Value) :
				null;
			if (settings != null && !settings.EnableProjectQuickSelection && contextMenu != null && lastUsedProjects == null)
				return; // Nichts zu tun ...

			List<ILastUsedProject> projects = null;
			if (settings != null && settings.EnableProjectQuickSelection)
			{
				projects = GetQuickSelectionEntries(settings);
				if (lastUsedProjects != null && CollectionEquals(lastUsedProjects, projects) && contextMenu != null)
				{
					UpdateQuickMenuItem();
					return;
				}
			}
			// projects is null when quick selection is off. Storing it lets the next call with
			// quick selection still off take the early return.
			lastUsedProjects = projects;

			if (contextMenu != null)
				contextMenu.Dispose();

			// Menu order: Exit, separator, end, cancel, separator, settings, separator, go on,
			// break, modify, change project, optional quick-selection block, separator, window
			// fixing, start client. SetupContext later toggles the visibility of the stored items.
			contextMenu = new ContextMenuStrip();
			contextMenu.Items.Add(new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.ExitWatcher), null, OnClose));
			menuItem_endLogging = new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.EndLogging.ToString()), null, OnStopLogging);
			menuItem_cancelLogging = new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.CancelLogging.ToString()), null, OnCancelLogging);
			menuItem_watcherSettings = new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.WatcherSettings.ToString()), null, OnTpWatcherSettings);
			menuItem_goOn = new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.GoOn.ToString()), null, OnCommitBreak);
			menuItem_takeABreak = new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.TakeABreak.ToString()), null, OnBeginBreak);
			menuItem_modifyEntry = new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.ModifyEntry.ToString()), null, OnModifyTimeEntry);
			menuItem_changeProject = new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.ChangeProject.ToString()), null, OnChangeProject);
			menuItem_switchWindowFixing = new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.SwitchWindowFixing), null, OnSwitchWindowFixing);
			menuItem_loggingLine = new ToolStripSeparator();
			contextMenu.Items.Add(menuItem_loggingLine);
			contextMenu.Items.Add(menuItem_endLogging);
			contextMenu.Items.Add(menuItem_cancelLogging);
			contextMenu.Items.Add(new ToolStripSeparator());
			contextMenu.Items.Add(menuItem_watcherSettings);
			contextMenu.Items.Add(new ToolStripSeparator());
			contextMenu.Items.Add(menuItem_goOn);
			contextMenu.Items.Add(menuItem_takeABreak);
			contextMenu.Items.Add(menuItem_modifyEntry);
			contextMenu.Items.Add(menuItem_changeProject);

			if ((isConnected) && (settings != null) && (settings.EnableProjectQuickSelection))
				InitializeProjectQuickSelectionMenu(lastUsedProjects);

			contextMenu.Items.Add(new ToolStripSeparator());
			contextMenu.Items.Add(menuItem_switchWindowFixing);
			contextMenu.Items.Add(new ToolStripMenuItem(reader.GetRegisteredString(this, Resources.StartTellaLin.ToString()), null, OnStartTellaLin));

			notifyIcon.ContextMenuStrip = contextMenu;
		}

		/// <summary>
		/// Loads the active entry and clears all check marks of other projects. For the active
		/// project, the parent item is checked when the entry has no description, and each sub-item
		/// is checked when its text equals the description cut to one line of 64 characters. That
		/// is the same cut used when the sub-items were created, so equal descriptions produce
		/// equal texts.
		/// </summary>
		void UpdateQuickMenuItem()
		{
			if (quickMenuItems == null || quickMenuItems.Count == 0)
				return;
			ITimeEntry timeEntry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(Connection, ApplicationHelper.Identity.Value);
			Guid projectId = timeEntry != null ? timeEntry.ProjectId : Guid.Empty;

			foreach (KeyValuePair<Guid, ToolStripMenuItem> item in quickMenuItems)
			{
				if (item.Key != projectId || timeEntry == null)
				{
					// Alles ausschalten, falls es vorher selektiert war!
					item.Value.Checked = false;
					foreach (ToolStripMenuItem menuItem in item.Value.DropDownItems)
						menuItem.Checked = false;
					continue;
				}

				if (item.Key == projectId && timeEntry != null)
				{
					string taskDescription = TypeHelper.LimitOneLine(timeEntry.Description, 64);
					if (string.IsNullOrEmpty(timeEntry.Description))
						item.Value.Checked = true;
					foreach (ToolStripMenuItem menuItem in item.Value.DropDownItems)
						menuItem.Checked = menuItem.Text == taskDescription;
				}
			}
		}

		/// <summary>
		/// Compares the two lists by project id only: the counts must match and every id of the
		/// first must occur in the second. Order, names and task descriptions are ignored. For
		/// example, [A, B] and [B, A] match, so a changed task description under the same projects
		/// leads to a check-mark update rather than a rebuild.
		/// </summary>
		bool CollectionEquals(List<ILastUsedProject> projects1, List<ILastUsedProject> projects2)
		{
			if (projects1.Count != projects2.Count)
				return false;

			foreach (ILastUsedProject p1 in projects1)
			{
				bool found = false;
				foreach (ILastUsedProject p2 in projects2)
				{
					if (p1.ProjectId == p2.ProjectId)
					{
						found = true;
						break;
					}
				}
				if (!found)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Asks the project service for the projects this identity used within the number of days
		/// set in the settings.
		/// </summary>
		List<ILastUsedProject> GetQuickSelectionEntries(ITpWatcherSettings settings)
		{
			return Factory.ProjectService.SearchProjectsLastUsedByUser(Connection, ApplicationHelper.Identity.Value, settings.NumberOfQuickSelectedDays);
		}

		/// <summary>
		/// Adds one parent item per project id, tagged with that project's first entry. Each entry
		/// with a task description becomes a sub-item, while an entry without one is represented by
		/// the parent itself. Example: (P1, "Design"), (P1, ""), (P2, "Test") gives P1 with
		/// sub-item "Design" and P2 with sub-item "Test". An active entry on P1 with an empty
		/// description checks the P1 parent through the second entry. Check marks here compare the
		/// full description, not the shortened text.
		/// </summary>
		void InitializeProjectQuickSelectionMenu(List<ILastUsedProject> lastProjects)
		{
			if (lastProjects.Count <= 0)
				return;

			ITimeEntry timeEntry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(Connection, ApplicationHelper.Identity.Value);
			Guid projectId = timeEntry != null ? timeEntry.ProjectId : Guid.Empty;

			this.contextMenu.Items.Add(new ToolStripSeparator());

			this.quickMenuItems = new Dictionary<Guid, ToolStripMenuItem>();
			foreach (ILastUsedProject last in lastProjects)
			{
				ToolStripMenuItem parentItem;
				ToolStripMenuItem subItem;
				if (quickMenuItems.ContainsKey(last.ProjectId) == false)
				{
					// Clicking a parent item starts logging with the task description of the first
					// entry for that project, because that entry is its Tag.
					parentItem = new ToolStripMenuItem(last.ProjectName, null, new EventHandler(this.OnQuickChangeProject));
					parentItem.Tag = last;
					this.contextMenu.Items.Add(parentItem);
					this.quickMenuItems.Add(last.ProjectId, parentItem);
				}
				else
					parentItem = this.quickMenuItems[last.ProjectId];

				if (string.IsNullOrEmpty(last.TaskDescription) == false)
				{
					subItem = new ToolStripMenuItem(TypeHelper.LimitOneLine(last.TaskDescription, 64), null, new EventHandler(OnQuickChangeProject));
					subItem.Tag = last;
					parentItem.DropDownItems.Add(subItem);
				}
				else
					subItem = parentItem;

				if (projectId != Guid.Empty && timeEntry != null)
					subItem.Checked = projectId == last.ProjectId && timeEntry.Description == last.TaskDescription;
			}
		}

		/// <summary>
		/// Hands SwitchWindowFixing of the information window to the info-form thread. SetupContext
		/// then copies the form's IsWindowFixed state into the menu check mark.
		/// </summary>
		void OnSwitchWindowFixing(object sender, System.EventArgs e)
		{
			try
			{
				infoFormThread.Interrupt(new RemainderDelegate(infoForm.SwitchWindowFixing));
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}

			SetupContext();
		}

		/// <summary>
		/// Sets the icon from the cached state and rebuilds or refreshes the menu through
		/// InitializeMenu. All logging items are enabled only when connected. Go on is visible only
		/// while paused, Take a break only while in progress, and end, cancel, modify and their
		/// separator in every state except StandBy. An unexpected state such as Unknwon is logged,
		/// keeps the previous icon and still shows the end and cancel items.
		/// </summary>
		void SetupContext()
		{
			try
			{
				bool isConnected = IsConnected;

				switch (this.loggingState)
				{
					case TimeEntryLoggingState.StandBy: notifyIcon.Icon = TellaLin.Watcher.Properties.Resources.TpDeactivated; break;
					case TimeEntryLoggingState.InProgress: notifyIcon.Icon = TellaLin.Watcher.Properties.Resources.TpActivated; break;
					case TimeEntryLoggingState.WorkTimePaused: notifyIcon.Icon = TellaLin.Watcher.Properties.Resources.TpBreak; break;
					default:
						Factory.TechLogService.LogUndefinedState(this.GetType(), "SetupContext", this.loggingState);
						break;
				}

				InitializeMenu();
				this.menuItem_watcherSettings.Enabled = isConnected;
				this.menuItem_goOn.Enabled = isConnected;
				this.menuItem_takeABreak.Enabled = isConnected;
				this.menuItem_modifyEntry.Enabled = isConnected;
				this.menuItem_changeProject.Enabled = isConnected;
				this.menuItem_cancelLogging.Enabled = isConnected;
				this.menuItem_endLogging.Enabled = isConnected;
				this.menuItem_switchWindowFixing.Visible = this.infoFormThread != null;
				if (this.infoForm != null)
					this.menuItem_switchWindowFixing.Checked = this.infoForm.IsWindowFixed;
				this.menuItem_goOn.Visible = this.loggingState == TimeEntryLoggingState.WorkTimePaused;
				this.menuItem_takeABreak.Visible = this.loggingState == TimeEntryLoggingState.InProgress;
				this.menuItem_cancelLogging.Visible = this.menuItem_endLogging.Visible = this.menuItem_modifyEntry.Visible = this.menuItem_loggingLine.Visible = this.loggingState != TimeEntryLoggingState.StandBy;
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
			}
		}
		#endregion

		#region FirstStart
		/// <summary>
		/// When no connection exists, asks the user to establish one, and returns silently if that
		/// fails. The initializeApplicationHelper flag limits the license and password checks to
		/// this newly made connection, since InitializeContext already ran them for an existing
		/// one. After the View-role check, entries older than a day are cancelled and logging
		/// begins.
		/// </summary>
		public void FirstStart()
		{
			bool initializeApplicationHelper = false;
			if (!IsConnected)
			{
				this.Connection = TellaLinHelper.EstablishNewConnection(null, this.Connection);
				initializeApplicationHelper = true;
			}

			if (!IsConnected)
				return;

			if (ApplicationHelper.Identity == null)
				ApplicationHelper.InitTellaLinPrincipal(this.Connection);
			if (initializeApplicationHelper)
				TellaLinHelper.CheckLicense(this, Connection, ApplicationHelper.Identity.Value, Factory.TpClientLicensingService, UserRights.View);

			QueryPasswordDialog queryPassword = new QueryPasswordDialog(this.Connection, ApplicationHelper.Principal.Value);
			try
			{
				if (initializeApplicationHelper && queryPassword.IsPasswordAssigned && queryPassword.ShowDialog(this) != DialogResult.OK)
					ApplicationHelper.DowngradePrincipal(UserRights.None);
			}
			finally
			{
				if (queryPassword != null)
					queryPassword.Dispose();
			}

			if (!System.Threading.Thread.CurrentPrincipal.IsInRole("View"))
				throw new NoSufficientRightsException(NoSufficientRightsException.WhatDoDo.Start, UserRights.View);

			CheckOverdueEntry();

			BeginLogging();
		}

		/// <summary>
		/// Acts only when the user is in progress or paused. An active entry running longer than a
		/// day, for example 25 hours after a forgotten logon, is reported to the user and removed
		/// through CancelLogging rather than ended. Errors are shown and swallowed.
		/// </summary>
		void CheckOverdueEntry()
		{
			try
			{
				if (!IsConnected)
					return;

				TimeEntryLoggingState tls = Factory.TimeEntryLoggingService.GetUserLoggingState(Connection, ApplicationHelper.Identity.Value);
				if (tls == TimeEntryLoggingState.StandBy || tls == TimeEntryLoggingState.Unknwon)
					return;

				IActiveTimeEntry entry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(Connection, ApplicationHelper.Identity.Value);
				if (entry.DurationTimeSpan <= singleDayTimeSpan)
					return;

				ApplicationHelper.ShowInformation(this, reader, Resources.EntryIsTooLong, new string[0]);
				Factory.TimeEntryLoggingService.CancelLogging(Connection, ApplicationHelper.Identity.Value);
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
			}
		}

		/// <summary>
		/// Refreshes the state and acts only in StandBy. It either shows the after-logon dialog
		/// followed by the tip of the day, or silently resumes the last used project and task.
		/// settings is read here; UpdateLoggingState loads it through SetupContext and
		/// InitializeMenu when it is still null and a connection exists. Background threads are
		/// adjusted in every case.
		/// </summary>
		void BeginLogging()
		{
			UpdateLoggingState();
			if (this.loggingState == TimeEntryLoggingState.StandBy)
			{
				if (settings.ShowDialogAfterLogon)
				{
					ShowAfterLogonDialog();

					TipOfTheDay.ShowTip(null, Connection, TipResources.Default);
				}
				else
				{
					ILastUsedProject last = Factory.ProjectService.GetLastProjectUsedByUser(this.Connection, ApplicationHelper.Identity.Value);
					if (last != null)
						StartWorkTimeLogging(last.ProjectId, last.TaskDescription);
				}
			}
			SetBackgroundThreadState();

		}

		/// <summary>
		/// The state is refreshed right away, so the icon and menu reflect the new entry without
		/// waiting for the one-minute timer.
		/// </summary>
		void StartWorkTimeLogging(Guid projectId, string description)
		{
			Factory.TimeEntryLoggingService.StartWorkTimeLogging(Connection, ApplicationHelper.Identity.Value, projectId, description);
			UpdateLoggingState();
		}

		/// <summary>
		/// The handlers run while ParseParameters processes the arguments; the third text is the
		/// usage line for each argument.
		/// </summary>
		void InitializeParameters()
		{
			this.AddArgument("identity", new ArgumentDelegate(this.SetIdentity), "/identity\tDefines the identity in which the TellaLin Watcher stores the entries.");
			this.AddArgument("principal", new ArgumentDelegate(this.SetPrincipal), "/principal\tDefines the principal in order to start Tellalin.");

		}

		/// <summary>
		/// Ignored without a connection. It looks up the user by logon name and takes the first
		/// match. An account without a password hash is refused. If the password dialog is not
		/// confirmed, the principal is downgraded and the identity stays unchanged; on success the
		/// identity is set to the same user. Errors are shown and swallowed.
		/// </summary>
		void SetPrincipal(string principal)
		{
			if (!IsConnected)
				return;

			try
			{
				IUserSearch userSearch = new UserSearchStub();
				userSearch.LogonName = principal;
				List<IUser> users = Factory.UserService.SearchUsers(Connection, userSearch);

				if (users.Count == 0)
					throw new UserNotFoundException(principal);

				IUser user = users[0];

				if (string.IsNullOrEmpty(user.Md5PassHash))
					throw new AccountNotSecuredException();

				ApplicationHelper.InitTellaLinPrincipal(Connection, user);

				using (QueryPasswordDialog queryPassword = new QueryPasswordDialog(Connection, ApplicationHelper.Principal.Value))
				{
					if (queryPassword.ShowDialog(this) != DialogResult.OK)
					{
						ApplicationHelper.DowngradePrincipal(UserRights.None);
						return;
					}
				}

				ApplicationHelper.SetTellaLinIdentity(Connection, user);
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
			}
		}

		/// <summary>
		/// Sets the identity under which entries are stored to the user with the given logon name.
		/// This requires a connection, a license and the Admin role of the current principal.
		/// Unlike SetPrincipal, errors are shown and then rethrown, so they reach the caller of
		/// ParseParameters.
		/// </summary>
		void SetIdentity(string identity)
		{
			try
			{
				if (!IsConnected)
					throw new DatabaseNotAvailableException();

				ApplicationHelper.InitTellaLinPrincipal(Connection);
				TellaLinHelper.CheckLicense(this, Connection, ApplicationHelper.Identity.Value, Factory.TpClientLicensingService, UserRights.View);
				if (!Thread.CurrentPrincipal.IsInRole("Admin"))
					throw new NoSufficientRightsException(NoSufficientRightsException.WhatDoDo.Read, UserRights.Admin);

				IUserSearch userSearch = new UserSearchStub();
				userSearch.LogonName = identity;
				List<IUser> users = Factory.UserService.SearchUsers(Connection, userSearch);

				if (users.Count == 0)
					throw new UserNotFoundException(identity);

				ApplicationHelper.SetTellaLinIdentity(Connection, users[0]);
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
				throw;
			}
		}

		#endregion

		#region ParseParameters
		/// <summary>
		/// The raw arguments are stored before parsing, so they are kept even if a handler throws.
		/// </summary>
		public override void ParseParameters(string[] args)
		{
			this.commandLineArguments = args;
			base.ParseParameters(args);
		}
		#endregion
		public void SetMenuState()
		{
		}
		/// <summary>
		/// Without a connection every thread is stopped. Otherwise the one-minute update thread is
		/// started once, and the 500 ms information-window thread is started or stopped to match
		/// the ToolTip setting; for example, switching from InformationWindow to BalloonTip cancels
		/// it. The menu is then redrawn. The reminder, screen-saver and break-detection threads run
		/// only while logging is in progress or paused, and each follows its own setting.
		/// </summary>
		public void SetBackgroundThreadState()
		{
			if (!IsConnected)
			{
				#region STOP BACKGROUND THREADS AND RETURN
				CancelThreadsThatAreDependendFromTimeRecording();
				CancelIndependentThreads();
				#endregion
				return;
			}
			else
			{
				if (updateTpWatcherThread == null)
				{
					updateTpWatcherThread = new RemainderThread
				(
					new TimeSpan(0, 1, 0), // Alle Minute neue Werte laden ...
					new RemainderDelegate(OnUpdateContext),
					null
					);
				}

				if (settings.ToolTip == TpToolTip.InformationWindow && infoFormThread == null)
				{
                    #region START INFORMATION THREAD
                    infoFormThread = new RemainderThread(new TimeSpan(0, 0, 0, 0, 500), new RemainderDelegate(OnUpdateInfoForm), new RemainderDelegate(OnCloseInfoForm));
					// A foreground thread: the process keeps running while this thread is alive.
					infoFormThread.ThreadHandle.IsBackground = false;
					#endregion
				}
				else if (settings.ToolTip != TpToolTip.InformationWindow && infoFormThread != null)
				{
					infoFormThread.Cancel();
					infoFormThread = null;
				}

				this.SetupContext();
			}

			if (this.loggingState == TimeEntryLoggingState.Unknwon || this.loggingState == TimeEntryLoggingState.StandBy)
			{
				#region SWITCH BACKGROUND THREADS OFF
				CancelThreadsThatAreDependendFromTimeRecording();
				#endregion
				return;
			}

			#region Start Background Threads that are dependend from logging
			if (settings.RemaindUserAfterTimeSpanActivated && remainderThread == null)
			{
				#region START REMAINDER THREAD
				remainderThread = new RemainderThread(settings.RemaindUserAfterTimeSpan, new RemainderDelegate(OnRemaindUser), null);
				#endregion
			}
			else if (!settings.RemaindUserAfterTimeSpanActivated && remainderThread != null)
			{
				remainderThread.Cancel();
				remainderThread = null;
			}

			if (settings.RecordScreenSaverAsBreakTime && screenSaverThread == null)
			{
				#region START SCREEN SAVER THREAD
				screenSaverThread = new ScreenSaverThread(OnScreenSaverChange);
				#endregion
			}
			else if (!settings.RecordScreenSaverAsBreakTime && screenSaverThread != null)
			{
				screenSaverThread.Cancel();
				screenSaverThread = null;
			}

			if (waitUntilBreakTimeThread == null)
			{
				#region START ENTER AND LEAVE DETECTION THREAD
				// The detection thread reports leaving and returning through the same handlers as
				// the menu items for break and go on.
				waitUntilBreakTimeThread = new WaitUntilBreakTimeThread(this.connection, ApplicationHelper.Identity.Value, new EventHandler(OnBeginBreak), new EventHandler(OnCommitBreak));
				#endregion
			}
			#endregion
		}
		/// <summary>
		/// Minute tick of the update thread. It skips the tick if another callback holds the lock.
		/// UpdateLoggingState then marshals onto the UI thread and waits there, which cannot
		/// deadlock, because UI-thread handlers only TryEnter the lock and return when it is busy.
		/// </summary>
		void OnUpdateContext()
		{
			if (!Monitor.TryEnter(thisLock))
				return;
			try
			{
				if (IsConnected)
					UpdateLoggingState();
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
			}
			finally
			{
				Monitor.Exit(thisLock);
			}
		}
		/// <summary>
		/// Stops the threads that only make sense while an entry is being logged: reminder,
		/// screen-saver watch and break detection.
		/// </summary>
		void CancelThreadsThatAreDependendFromTimeRecording()
		{
			if (remainderThread != null)
			{
				remainderThread.Cancel();
				remainderThread = null;
			}
			if (screenSaverThread != null)
			{
				screenSaverThread.Cancel();
				screenSaverThread = null;
			}
			if (waitUntilBreakTimeThread != null)
			{
				waitUntilBreakTimeThread.Cancel();
				waitUntilBreakTimeThread = null;
			}
		}
		/// <summary>
		/// Stops the threads that run whenever a connection exists: the periodic state update and
		/// the information window.
		/// </summary>
		void CancelIndependentThreads()
		{
			if (updateTpWatcherThread != null)
			{
				updateTpWatcherThread.Cancel();
				updateTpWatcherThread = null;
			}
			if (infoFormThread != null)
			{
				infoFormThread.Cancel();
				infoFormThread = null;
			}
		}
		#region OnCloseInfoForm
		/// <summary>
		/// Passed as the second delegate of the info-form thread. It closes and releases the form
		/// and clears the field, so the next update creates a new one.
		/// </summary>
		void OnCloseInfoForm()
		{
			if (!Monitor.TryEnter(thisLock))
				return;
			try
			{
				if (infoForm != null)
				{
					infoForm.Close();
					infoForm.Dispose();
					infoForm = null;
				}
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
			}
			finally
			{
				Monitor.Exit(thisLock);
			}
		}
		#endregion
		#region OnUpdateInfoForm
		/// <summary>
		/// The info-form thread's 500 ms tick. It creates the form on first use, refreshes the
		/// header and text from the cached state and entry, and pumps the form's messages. Opacity
		/// is stored as a percentage, so 80 becomes 0.8. On any error the thread is cancelled and
		/// the field cleared, which hides the window-fixing menu item at the next SetupContext.
		/// </summary>
		void OnUpdateInfoForm()
		{
			if (!Monitor.TryEnter(thisLock))
				return;
			try
			{
				if (infoForm == null)
				{
					infoForm = new WatcherInformationForm();
					infoForm.Show();
				}
				infoForm.Header = GetNotifyTitle(this.loggingState, this.activeTimeEntry);
				infoForm.Info = GetNotifyText(this.loggingState, this.activeTimeEntry);
				infoForm.Opacity = this.settings.OpaquenesInPercent / 100.0;

				infoForm.DoEvents();
			}
			catch (Exception e)
			{
				infoFormThread.Cancel();
				infoFormThread = null;
				ApplicationHelper.ShowException(this, null, e);
			}
			finally
			{
				Monitor.Exit(thisLock);
			}
		}
		#endregion

		#region Visible
		public bool Visible
		{
			get { return notifyIcon.Visible; }
			set { notifyIcon.Visible = value; }
		}
		#endregion
		/// <summary>
		/// True for any non-null, non-empty connection; it does not check whether the database
		/// answers.
		/// </summary>
		bool IsConnected
		{
			get
			{
				return Connection != null && !Connection.IsEmpty;
			}
		}
		public ITellaLinConnection Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
			}
		}
		/// <summary>
		/// Preselects the first quick-selection entry if there is one, and otherwise no project and
		/// an empty task. OK starts logging for the chosen project and task. openedDialog is
		/// cleared in finally, so a failure cannot block later dialogs.
		/// </summary>
		void ShowAfterLogonDialog()
		{
			if (!CanShowDialog || !IsConnected)
				return;

			try
			{
				using (AfterLogonDialog dialog = new AfterLogonDialog())
				{
					openedDialog = dialog;

					ILastUsedProject last = (this.lastUsedProjects != null && this.lastUsedProjects.Count > 0) ? this.lastUsedProjects[0] : null;
					if (last != null)
						dialog.Initialize(Connection, ApplicationHelper.Identity.Value, last.ProjectId, last.TaskDescription);
					else
						dialog.Initialize(Connection, ApplicationHelper.Identity.Value, Guid.Empty, string.Empty);

					dialog.ShowDialog(this);

					if (dialog.DialogResult == DialogResult.OK)
						StartWorkTimeLogging(dialog.SelectedProject.Id, dialog.TaskDescription);
				}
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
			}
			finally
			{
				openedDialog = null;
			}
		}

		/// <summary>
		/// Opens the change-project dialog and marks it as automatic when the call came from the
		/// reminder timer. openedDialog is cleared before the result is handled, so a break chosen
		/// here can still show its own break dialog. The sub-result then starts a new entry, begins
		/// a break, resumes or ends logging; an unknown value throws and is shown. The state is
		/// refreshed in finally whatever happened.
		/// </summary>
		void ShowChangeProjectDialog(EventArgs e)
		{
			if (!CanShowDialog || !IsConnected)
				return;

			try
			{
				using (ChangeProjectDialog dialog = new ChangeProjectDialog(Connection, ApplicationHelper.Identity.Value))
				{
					dialog.AutomaticShowUp = (e != null && e is RemainderArgs);
					openedDialog = dialog;
					dialog.ShowDialog(this);
					openedDialog = null;

					if (dialog.DialogResult == DialogResult.OK)
					{
						switch (dialog.SubResult)
						{
							case ChangeProjectDialog.SubResultEnum.WorkTimeLogging:
								Factory.TimeEntryLoggingService.StartWorkTimeLogging(Connection, ApplicationHelper.Identity.Value, dialog.SelectedProject.Id, dialog.TaskDescription);
								break;
							case ChangeProjectDialog.SubResultEnum.TakeABreak:
								OnBeginBreak(this, System.EventArgs.Empty);
								break;
							case ChangeProjectDialog.SubResultEnum.GoOn:
								Factory.TimeEntryLoggingService.CommitLogging(Connection, ApplicationHelper.Identity.Value);
								break;
							case ChangeProjectDialog.SubResultEnum.StopWorking:
								Factory.TimeEntryLoggingService.EndLogging(Connection, ApplicationHelper.Identity.Value);
								break;
							default:
								throw new MethodNotAvailableException("ShowChangeProjectDialog", "changeProjectDialog.SubResult", dialog.SubResult);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
			finally
			{
				UpdateLoggingState();
				openedDialog = null;
			}
		}
		bool CanShowDialog
		{
			get
			{
				return openedDialog == null;
			}
		}

		/// <summary>
		/// Only InProgress produces text. The worked time is Duration100 minus BreakTime100,
		/// clamped to zero, so a break longer than the duration shows 00:00:00. It is shown as
		/// HH:mm:ss next to the logon time, with the description on a second line. Every other
		/// state returns a single space.
		/// </summary>
		string GetNotifyText(TimeEntryLoggingState loggingStateParam, IActiveTimeEntry entry)
		{
			string result = " ";

			switch (loggingStateParam)
			{
				case TimeEntryLoggingState.InProgress:
					double timeSpan = entry.Duration100 - entry.BreakTime100;
					if (timeSpan < 0) timeSpan = 0;
					result = string.Format(reader.GetRegisteredString(this, Resources.ToolTip_Working), entry.LogonTime.ToShortTimeString(), TimeHelper.ToDateTime(timeSpan).ToString("HH:mm:ss"));
					if (!string.IsNullOrEmpty(entry.Description))
						result += "\n" + entry.Description;
					break;
			}

			return result;
		}

		/// <summary>
		/// Returns the project for InProgress, the not-activated text for StandBy and Unknwon, and
		/// the logon name with the break start for WorkTimePaused. Any other state gives an empty
		/// string.
		/// </summary>
		string GetNotifyTitle(TimeEntryLoggingState loggingStateParam, IActiveTimeEntry entry)
		{
			string result = string.Empty;
			switch (loggingStateParam)
			{
				case TimeEntryLoggingState.InProgress:
					result = string.Format(reader.GetRegisteredString(this, Resources.ToolTip_Project), entry.ProjectName);
					break;
				case TimeEntryLoggingState.Unknwon:
				case TimeEntryLoggingState.StandBy:
					result = reader.GetRegisteredString(this, Resources.ToolTip_NotActivated);
					break;
				case TimeEntryLoggingState.WorkTimePaused:
					result = string.Format(reader.GetRegisteredString(this, Resources.ToolTip_Pause), entry.LogonName, entry.BreakStartTime.ToShortTimeString());
					break;
			}
			return result;
		}
		/// <summary>
		/// Starts the client executable from the watcher's own directory with the same arguments
		/// the watcher received. Any failure is shown as a plain warning box.
		/// </summary>
		void OnStartTellaLin(object sender, EventArgs e)
		{
			try
			{
				Process tellalin = new Process();
				tellalin.StartInfo.FileName = "TpClientGui.exe";
				tellalin.StartInfo.Arguments = string.Join(" ", this.commandLineArguments);
				tellalin.StartInfo.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
				tellalin.Start();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// Refreshes the state first, so the choice uses the current state: in StandBy the
		/// after-logon dialog starts logging, otherwise the change-project dialog opens. The event
		/// arguments are passed on so RemainderArgs still marks a reminder call.
		/// </summary>
		void OnChangeProject(object sender, EventArgs e)
		{
			if (!IsConnected)
				return;

			try
			{
				UpdateLoggingState();
				if (this.loggingState == TimeEntryLoggingState.StandBy)
					this.ShowAfterLogonDialog();
				else
					this.ShowChangeProjectDialog(e);
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
		}

		/// <summary>
		/// The clicked item's Tag carries the project and task it stands for. Items without such a
		/// Tag, or a missing connection, do nothing.
		/// </summary>
		void OnQuickChangeProject(object sender, EventArgs e)
		{
			try
			{
				ToolStripDropDownItem item = sender as ToolStripDropDownItem;
				ILastUsedProject last = null;
				if (item != null)
					last = item.Tag as ILastUsedProject;
				if (IsConnected && last != null)
					StartWorkTimeLogging(last.ProjectId, last.TaskDescription);
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
		}

		/// <summary>
		/// A left click shows the balloon when the tooltip mode is BalloonTip, and otherwise opens
		/// the project dialog if none is open. Other buttons are not handled here; the right-click
		/// menu comes from the assigned ContextMenuStrip.
		/// </summary>
		void OnClickNotification(object sender, MouseEventArgs e)
		{
            if (openedDialog != null)
            {
                BringToFront(openedDialog);
                return;
            }

            // Erstmal schauen, ob wir im Moment überhaupt reagieren können. Falls wir in der Methode
            // hängen wird von Windows natürlich eine Lock-Warning angezeigt. Dagegen hilft nur der
            // schnelle Exit aus der Methode!
			if (!Monitor.TryEnter(thisLock))
				return;
			try
			{
				if (e.Button == MouseButtons.Left && settings.ToolTip == TpToolTip.BalloonTip)
					OnShowToolTip(settings);
				else if (e.Button == MouseButtons.Left && CanShowDialog)
					OnChangeProject(sender, e);
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
			finally
			{
				Monitor.Exit(thisLock);
			}
		}

        /// <summary>
        /// Raises and focuses the dialog that is already open. Failures are logged and also shown.
        /// </summary>
        private void BringToFront(Form dialog)
        {
            if (dialog == null)
                return;

            try
            {
                dialog.BringToFront();
                dialog.Activate();
            }
            catch (Exception e)
            {
                Factory.TechLogService.LogWarning(GetType(), e.Message);
                ApplicationHelper.ShowException(this, null, e);
            }
        }

        /// <summary>
        /// Rebuilds the tooltip on mouse movement only in MomentaryInformation mode; in other
        /// modes, or without a connection, the text is cleared.
        /// </summary>
        void OnUpdateNotificationText(object sender, MouseEventArgs e)
		{
			if (settings == null)
				return;

			try
			{
				// 30,000,000 ticks of 100 ns are three seconds, so moves within three seconds of
				// the last update are ignored.
				if ((DateTime.Now - lastNotificationUpdate).Ticks < 30000000)
					return;

				lastNotificationUpdate = DateTime.Now;
				if (IsConnected)
				{
					// Title and text are joined by a blank line and cut to 63 characters, to stay
					// within the length NotifyIcon.Text accepts.
					if (settings != null && settings.ToolTip == TpToolTip.MomentaryInformation)
						notifyIcon.Text = TypeHelper.Limit(GetNotifyTitle(this.loggingState, this.activeTimeEntry) + '\n'+'\n' + GetNotifyText(this.loggingState, this.activeTimeEntry), 63);
					else
						notifyIcon.Text = "";
				}
				else
					notifyIcon.Text = "";
			}
			catch (System.Exception ex)
			{
				Factory.TechLogService.LogException(GetType(), ex);
			}
		}

		/// <summary>
		/// Reads the user's state and loads the active entry only when the state is in progress or
		/// paused. The cached fields and the UI are updated only when settings are not yet loaded,
		/// the state changed, or an entry appeared, disappeared or changed its Id. An edit to the
		/// same entry, with the same Id and state, therefore does not trigger a redraw here.
		/// </summary>
		public void UpdateLoggingState()
		{
			// This is the hidden control created with the instance; InvokeRequired compares the
			// calling thread with the thread that created it.
			Control owner = Control.FromHandle(this.handle);
			if (owner.InvokeRequired)
			{
				// The logging state and the menu belong to the UI thread: a background thread hands the update to it.
				owner.Invoke(new MethodInvoker(this.UpdateLoggingState));
				return;
			}

			TimeEntryLoggingState loggingState = IsConnected ? Factory.TimeEntryLoggingService.GetUserLoggingState(this.Connection, ApplicationHelper.Identity.Value)
				: TimeEntryLoggingState.StandBy;

			IActiveTimeEntry activeTimeEntry = (loggingState == TimeEntryLoggingState.InProgress || loggingState == TimeEntryLoggingState.WorkTimePaused) ?
				Factory.TimeEntryLoggingService.LoadActiveTimeEntry(this.connection, ApplicationHelper.Identity.Value) : null;

			if (settings == null || loggingState != this.loggingState || (((activeTimeEntry != null && this.activeTimeEntry == null) ||
				(activeTimeEntry == null && this.activeTimeEntry != null) ||
				(activeTimeEntry != null && this.activeTimeEntry != null && activeTimeEntry.Id != this.activeTimeEntry.Id))))
			{
				this.loggingState = loggingState;
				this.activeTimeEntry = activeTimeEntry;
				SetupContext();
			}
		}

		/// <summary>
		/// The dialog edits a forced clone of the active entry, so cancelling leaves the loaded
		/// object untouched. On OK the saved entry returned by the service becomes the cached
		/// active entry. This dialog is shown without an owner.
		/// </summary>
		void OnModifyTimeEntry(object sender, EventArgs e)
		{
			if (!CanShowDialog || !IsConnected)
				return;

			try
			{
				ITimeEntryLoggingService service = Factory.TimeEntryLoggingService;
				using (TimeEntryDialog dialog = new TimeEntryDialog(Connection, ApplicationHelper.Principal.Value,
					ObjectHelper.ForceClone<ActiveTimeEntryStub, IActiveTimeEntry>(service.LoadActiveTimeEntry(Connection, ApplicationHelper.Identity.Value)), TimeEntryContextEnumeration.Logging, false))
				{
					openedDialog = dialog;
					if (dialog.ShowDialog() == DialogResult.OK)
						activeTimeEntry = service.SaveActiveTimeEntry(Connection, dialog.TimeEntry as IActiveTimeEntry);
				}
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
			finally
			{
				openedDialog = null;
			}
		}

		/// <summary>
		/// Called from the menu, the change-project dialog, the screen-saver watch and break
		/// detection. If the lock is busy or a break is already running, it does nothing. Otherwise
		/// it starts a break and refreshes the state. If the settings ask for it, it shows the
		/// break dialog, and closing that dialog ends the break through OnCommitBreak. Monitor is
		/// reentrant, so calls that already hold the lock on the same thread still enter.
		/// </summary>
		void OnBeginBreak(object sender, EventArgs e)
		{
			if (!IsConnected)
				return;

			if (!Monitor.TryEnter(thisLock))
				return;
			try
			{
				IActiveTimeEntry activeTimeEntry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(this.connection, ApplicationHelper.Identity.Value);

				if (Factory.TimeEntryLoggingService.GetTimeEntryLoggingState(activeTimeEntry) == TimeEntryLoggingState.WorkTimePaused)
					return;
				Factory.TimeEntryLoggingService.StartBreakTimeLogging(this.Connection, ApplicationHelper.Identity.Value);
				UpdateLoggingState();

				if (settings.ShowDialogWhenTakingABreak && this.CanShowDialog)
				{
					try
					{
						using (BreakTimeDialog breakTimeDialog = new BreakTimeDialog())
						{
							this.openedDialog = breakTimeDialog;
							breakTimeDialog.ShowDialog(this);
						}
						this.OnCommitBreak(sender, e);
					}
					finally
					{
						this.openedDialog = null;
					}
				}
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
			finally
			{
				Monitor.Exit(thisLock);
			}
		}

		/// <summary>
		/// Ends a break only when the active entry is paused, and refreshes the state in finally
		/// either way. It does not take the lock, so it also runs from inside OnBeginBreak.
		/// </summary>
		void OnCommitBreak(object sender, EventArgs e)
		{
			if (!IsConnected)
				return;

			try
			{
				IActiveTimeEntry activeTimeEntry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(this.connection, ApplicationHelper.Identity.Value);

				if (Factory.TimeEntryLoggingService.GetTimeEntryLoggingState(activeTimeEntry) != TimeEntryLoggingState.WorkTimePaused)
					return;

				Factory.TimeEntryLoggingService.CommitLogging(this.Connection, ApplicationHelper.Identity.Value);
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
			finally
			{
				UpdateLoggingState();
			}
		}

		/// <summary>
		/// After the options dialog closes, the settings are reloaded whatever the result was. The
		/// threads are then adjusted to the new settings, and the menu is redrawn in finally.
		/// </summary>
		void OnTpWatcherSettings(object sender, EventArgs e)
		{
			if (!CanShowDialog || !IsConnected)
				return;

			try
			{
				using (WatcherOptionDialog dialog = new WatcherOptionDialog(Connection, ApplicationHelper.Principal.Value, true))
				{
					openedDialog = dialog;
					dialog.ShowDialog(this);
					settings = Factory.ConfigurationProvider.LoadTpWatcherSettings(Connection, ApplicationHelper.Principal.Value);
				}

				SetBackgroundThreadState();
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
			finally
			{
				SetupContext();
				openedDialog = null;
			}
		}
		/// <summary>
		/// Cancels the running entry only on an explicit Yes; No and Cancel leave it as is. The
		/// state is refreshed either way.
		/// </summary>
		void OnCancelLogging(object sender, EventArgs e)
		{
			if (!IsConnected)
				return;

			try
			{
				if (MessageBox.Show(
					this, reader.GetRegisteredString(this, Resources.CancelLoggingQuestion.ToString()),
					Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Factory.TimeEntryLoggingService.CancelLogging(Connection, ApplicationHelper.Identity.Value);
				}
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
			finally
			{
				UpdateLoggingState();
			}
		}

		/// <summary>
		/// Ends the running entry and refreshes the state even when the service call fails.
		/// </summary>
		void OnStopLogging(object sender, EventArgs e)
		{
			if (!IsConnected)
				return;

			try
			{
				Factory.TimeEntryLoggingService.EndLogging(Connection, ApplicationHelper.Identity.Value);
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
			finally
			{
				UpdateLoggingState();
			}
		}

		/// <summary>
		/// Ends logging before quitting, and Application.Exit runs even if ending fails.
		/// </summary>
		void OnClose(object sender, EventArgs e)
		{
			try
			{
				EndLogging();
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
			finally
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// Without a connection there is nothing to end, so the call returns without a service
		/// call.
		/// </summary>
		private void EndLogging()
		{
			if (IsConnected)
				Factory.TimeEntryLoggingService.EndLogging(Connection, ApplicationHelper.Identity.Value);
		}
		#region OnScreenSaverChange
		/// <summary>
		/// Screen-saver start begins a break and screen-saver end resumes work; other states are
		/// ignored. MethodNotAvailableException is only logged, while other errors are shown.
		/// </summary>
		void OnScreenSaverChange(ScreenSaverState screenSaverState)
		{
			try
			{
				Factory.TechLogService.LogMethodInvocation(GetType(), "OnScreenSaverChange", screenSaverState);
				switch (screenSaverState)
				{
					case ScreenSaverState.ScreenSaverActivated: OnBeginBreak(this, null); break;
					case ScreenSaverState.ScreenSaverDisabled: OnCommitBreak(this, null); break;
				}
			}
			catch (MethodNotAvailableException ex)
			{
				Factory.TechLogService.LogWarning(GetType(), ex.Message, screenSaverState);
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
			}
		}
		#endregion
		#region OnRemaindUser
		/// <summary>
		/// The reminder tick opens the project dialog with RemainderArgs, so the dialog knows it
		/// appeared on its own. A tick that finds the lock held is skipped.
		/// </summary>
		void OnRemaindUser()
		{
			if (!Monitor.TryEnter(thisLock))
				return;
			try
			{
				Factory.TechLogService.LogMethodInvocation(GetType(), "OnRemaindUser", null);
				OnChangeProject(this, new RemainderArgs());
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
			}
			finally
			{
				Monitor.Exit(thisLock);
			}
		}
		#endregion
		/// <summary>
		/// Shows the balloon for the configured number of seconds, but only in BalloonTip mode.
		/// </summary>
		void OnShowToolTip(ITpWatcherSettings settings)
		{
			try
			{
				if (settings.ToolTip != TpToolTip.BalloonTip)
					return;

				notifyIcon.ShowBalloonTip(
					settings.ToolTipVisibleInSeconds,
					GetNotifyTitle(this.loggingState, this.activeTimeEntry),
					GetNotifyText(this.loggingState, this.activeTimeEntry),
					ToolTipIcon.Info);
			}
			catch (Exception e)
			{
				ApplicationHelper.ShowException(this, null, e);
			}
		}

		#region Implementation of IDisposable
		/// <summary>
		/// Räumt den von der WatcherNotification-Instanz belegten Speicher auf.
		/// </summary>
		/// <remarks>
		/// Die Methode bietet normalerweise die Möglichkeit, Objektressourcen deterministisch freizugeben.
		/// Sollte direkt nach dem Aufruf der Methode jedoch der GarbageCollector aufgerufen werden, dann werden die Ressourcen erst nach der Finalizer-Methode freigegeben,
		/// so dass bei C#-Klassen die Dispose-Methode auch nicht aufgerufen wird!
		/// </remarks>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Räumt den von der WatcherNotification-Instanz belegten Speicher auf.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Threads are stopped before the menu, icon and information form are released,
				// because their callbacks use these objects.
				this.CancelThreadsThatAreDependendFromTimeRecording();
				this.CancelIndependentThreads();

				if (this.contextMenu != null)
				{
					this.contextMenu.Dispose();
					this.contextMenu = null;
				}
				if (notifyIcon != null)
				{
					this.notifyIcon.Dispose();
					this.notifyIcon = null;
				}
				if (infoForm != null)
				{
					this.infoForm.Dispose();
					this.infoForm = null;
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns the hidden control's handle, so dialogs and message boxes given this instance as
		/// owner are owned by that control.
		/// </summary>
		public IntPtr Handle
		{
			get
			{
				return this.handle;
			}
		}

		/// <summary>
		/// Logs logoff or shutdown and quits the application; without a connection the event is
		/// ignored.
		/// </summary>
		void OnSessionEnded(object sender, SessionEndedEventArgs e)
		{
			if (!IsConnected)
				return;

			try
			{
				switch (e.Reason)
				{
					case SessionEndReasons.Logoff:
						Factory.TechLogService.LogInformation(GetType(), "Session ended as the user is logging off");
						break;
					case SessionEndReasons.SystemShutdown:
						Factory.TechLogService.LogInformation(GetType(), "Session ended as the OS is shutting down");
						break;
				}
				Application.Exit();
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
		}

		/// <summary>
		/// Never vetoes the end of the session. When connected, it logs the reason and ends the
		/// running entry before the session goes away.
		/// </summary>
		void OnSessionEnding(object sender, SessionEndingEventArgs e)
		{
			try
			{
				e.Cancel = false;
				if (!IsConnected)
					return;

				switch (e.Reason)
				{
					case SessionEndReasons.Logoff:
						Factory.TechLogService.LogInformation(GetType(), "Session ending as the user is logging off");
						break;
					case SessionEndReasons.SystemShutdown:
						Factory.TechLogService.LogInformation(GetType(), "Session ending as the OS is shutting down");
						break;
				}

				EndLogging();
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
		}

		/// <summary>
		/// Every reason is logged. Lock and remote disconnect record the time; unlock, console
		/// connect and remote connect check how long the session was away.
		/// </summary>
		void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
		{
			if (!IsConnected)
				return;

			switch (e.Reason)
			{
				case SessionSwitchReason.ConsoleDisconnect:
					Factory.TechLogService.LogInformation(GetType(), "Session disconnected from the console");
					break;
				case SessionSwitchReason.SessionLogoff:
					Factory.TechLogService.LogInformation(GetType(), "User was logged off from a session");
					break;
				case SessionSwitchReason.SessionLogon:
					Factory.TechLogService.LogInformation(GetType(), "User has logged on to a session");
					break;
				case SessionSwitchReason.SessionRemoteControl:
					Factory.TechLogService.LogInformation(GetType(), "Session changed to or from remote status");
					break;
				case SessionSwitchReason.ConsoleConnect:
					Factory.TechLogService.LogInformation(GetType(), "Session connected from the console");
					UnlockSession();
					break;
				case SessionSwitchReason.RemoteDisconnect:
					Factory.TechLogService.LogInformation(GetType(), "Remote session disconnected");
					LockSession();
					break;
				case SessionSwitchReason.RemoteConnect:
					Factory.TechLogService.LogInformation(GetType(), "Remote session connected");
					UnlockSession();
					break;
				case SessionSwitchReason.SessionLock:
					Factory.TechLogService.LogInformation(GetType(), "Session has been locked");
					LockSession();
					break;
				case SessionSwitchReason.SessionUnlock:
					Factory.TechLogService.LogInformation(GetType(), "Session has been unlocked");
					UnlockSession();
					break;
			}
		}

		void LockSession()
		{
			this.sessionLocked = DateTime.Now;
		}

		/// <summary>
		/// Does nothing when no lock is pending. Example: locked at 18:00 and unlocked the next
		/// morning at 08:00 is 14 hours, more than six, so the active entry gets 18:00 as logoff
		/// time, is saved and ended, and BeginLogging starts again. An unlock at 20:00 after two
		/// hours only clears the lock time.
		/// </summary>
		void UnlockSession()
		{
			if (TypeHelper.IsEmpty(sessionLocked))
				return;

			if (DateTime.Now > sessionLocked.AddHours(HOURS_OF_INACTIVITY_BEFORE_START_NEW_TIME_ENTRY))
			{
				IActiveTimeEntry activeTimeEntry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(connection, ApplicationHelper.Identity.Value);
				if (activeTimeEntry != null)
				{
					activeTimeEntry.LogoffTime = sessionLocked;
					Factory.TimeEntryLoggingService.SaveActiveTimeEntry(connection, activeTimeEntry);
					Factory.TimeEntryLoggingService.EndLogging(connection, ApplicationHelper.Identity.Value);
				}
				BeginLogging();
			}
			this.sessionLocked = DateTime.MinValue;
		}

		/// <summary>
		/// Ignored without a connection or while a dialog is open. Resume begins logging, Suspend
		/// ends the running entry, and status changes are only logged.
		/// </summary>
		void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			if (!IsConnected || !CanShowDialog)
				return;

			try
			{
				switch (e.Mode)
				{
					case PowerModes.Resume:
						Factory.TechLogService.LogInformation(GetType(), "PowerMode: OS is resuming from suspended state");
						BeginLogging();
						break;
					case PowerModes.StatusChange:
						Factory.TechLogService.LogInformation(GetType(), "PowerMode: Changed to", e.Mode.ToString());
						break;
					case PowerModes.Suspend:
						Factory.TechLogService.LogInformation(GetType(), "PowerMode: OS is about to be suspended");
						EndLogging();
						break;
				}
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
		}

		/// <summary>
		/// Removes all system-event subscriptions when the system-events thread shuts down.
		/// </summary>
		void OnEventsThreadShutdown(object sender, EventArgs e)
		{
			try
			{
				Factory.TechLogService.LogMethodInvocation(GetType(), "OnEventsThreadShutdown");
				UnregisterFromSystemEvents();
			}
			catch (Exception ex)
			{
				ApplicationHelper.ShowException(this, null, ex);
			}
		}
	}
}
