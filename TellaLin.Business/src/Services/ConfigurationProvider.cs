/*
 * Reads and writes per-user settings and hidden tips in the local database through the Query and
 * Run helpers of BusinessServiceBase, filling the @pNN placeholders from the arguments in order.
 * Watcher and client settings sit in their own tables, and each user row in TP_ANWENDER points at
 * its settings row. Loads follow that pointer and fall back to the Default methods when the join
 * finds nothing. Saves replace the settings row by its Id and then point the user at it. Project
 * settings are kept as one row that each save replaces, and a tip counts as hidden while a row for
 * that user and tip exists.
 */
using System;
using System.Data;
using TellaLin.Dao;
using TellaLin.Dao.Core;
using TellaLin.Dao.Settings;
using TellaLin.Dao.TimeEntries;
using TellaLin.Interfaces.ConfigurationProvider;
using TellaLin.Interfaces.Core;

namespace TellaLin.Business
{
	/// <summary>
	/// The local configuration provider: the users' watcher settings, the project settings of
	/// the database and the tips a user hid.
	/// </summary>
	public class ConfigurationProvider : BusinessServiceBase, IConfigurationProvider
	{
		/// <summary>The user's watcher settings; the defaults for a user who saved none.</summary>
		public ITpWatcherSettings LoadTpWatcherSettings(ITellaLinConnection connection, Guid userId)
		{
			// The inner join returns no row both when the user has no WATCHER_SETTINGS link and
			// when the linked row is gone, and either case gets the defaults; only the first row
			// is read.
			DataTable table = Query(connection, "SELECT s.* FROM TP_WATCHER_SETTINGS s INNER JOIN TP_ANWENDER u ON u.WATCHER_SETTINGS = s.ID WHERE u.ID = @p01", userId);
			if (table.Rows.Count == 0)
				return this.DefaultTpWatcherSettings();
			DataRow row = table.Rows[0];
			TpWatcherSettingsStub settings = new TpWatcherSettingsStub();
			settings.Id = Value<Guid>(row, "ID");
			// Marks the settings as loaded from the database, unlike the defaults, which leave
			// IsNew as the stub sets it.
			settings.IsNew = false;
			settings.RecordScreenSaverAsBreakTime = Value<bool>(row, "RECORD_SCREENSAVER");
			settings.NumberOfQuickSelectedDays = Value<int>(row, "QUICK_SELECT_DAYS");
			settings.ShowDialogAfterLogon = Value<bool>(row, "DIALOG_AFTER_LOGON");
			settings.EnableProjectQuickSelection = Value<bool>(row, "QUICK_SELECT");
			settings.RemaindUserAfterMinutes = Value<int>(row, "REMAIND_TIMESPAN");
			settings.RecordBreakTimeAsSeparateEntries = Value<bool>(row, "RECORD_BREAK_SEPARATED");
			settings.OpaquenesInPercent = Value<int>(row, "TOOLTIP_OPAQUENESS");
			settings.ToolTipVisibleInSeconds = Value<int>(row, "TOOLTIP_VISIBLE");
			settings.MinimumTimeEntrySize = Value<int>(row, "MIN_TIMEENTRY");
			settings.ToolTip = Value<TpToolTip>(row, "TOOLTIP");
			settings.RemaindUserAfterTimeSpanActivated = Value<bool>(row, "REMAIND_USER");
			settings.ShowDialogWhenTakingABreak = Value<bool>(row, "DIALOG_ON_BREAK");
			settings.Precision = Value<int>(row, "PRECISION");
			return settings;
		}

		/// <summary>Stores the settings as the user's watcher settings.</summary>
		public ITpWatcherSettings SaveTpWatcherSettings(ITellaLinConnection connection, Guid userId, ITpWatcherSettings settings)
		{
			// Deleting the row with this Id first makes the insert a replace, so saving the same
			// settings twice leaves one row for that Id.
			Run(connection, "DELETE FROM TP_WATCHER_SETTINGS WHERE ID = @p01", settings.Id);
			// The values are passed in the order of the column list, because @p01 takes the first
			// argument, @p02 the second and so on; a new column needs its value at the same
			// position.
			Run(connection, "INSERT INTO TP_WATCHER_SETTINGS (ID, RECORD_SCREENSAVER, QUICK_SELECT_DAYS, DIALOG_AFTER_LOGON, QUICK_SELECT, PRECISION_IN_MINUTES, REMAIND_TIMESPAN, RECORD_BREAK_SEPARATED, TOOLTIP_OPAQUENESS, TOOLTIP_VISIBLE, MIN_TIMEENTRY, TOOLTIP, REMAIND_USER, DIALOG_ON_BREAK, PRECISION) VALUES (@p01, @p02, @p03, @p04, @p05, @p06, @p07, @p08, @p09, @p10, @p11, @p12, @p13, @p14, @p15)",
				settings.Id, settings.RecordScreenSaverAsBreakTime, settings.NumberOfQuickSelectedDays, settings.ShowDialogAfterLogon, settings.EnableProjectQuickSelection,
				settings.Precision, settings.RemaindUserAfterMinutes, settings.RecordBreakTimeAsSeparateEntries, settings.OpaquenesInPercent, settings.ToolTipVisibleInSeconds,
				settings.MinimumTimeEntrySize, settings.ToolTip, settings.RemaindUserAfterTimeSpanActivated, settings.ShowDialogWhenTakingABreak, settings.Precision);
			// Points the user at the saved row; without this, LoadTpWatcherSettings would still
			// join to the old Id, or to none.
			Run(connection, "UPDATE TP_ANWENDER SET WATCHER_SETTINGS = @p01 WHERE ID = @p02", settings.Id, userId);
			// The passed object itself is marked as stored and is also the one returned.
			settings.IsNew = false;
			return settings;
		}

		/// <summary>The database's project settings; instant project creation is off while none are stored.</summary>
		public ITpProjectSettings LoadTpProjectSettings(ITellaLinConnection connection)
		{
			TpProjectSettingsStub settings = new TpProjectSettingsStub();
			// There is no WHERE clause and only the first row is read; SaveTpProjectSettings keeps
			// the table at one row.
			DataTable table = Query(connection, "SELECT ID, INSTANT_PROJECT_CREATION FROM TP_PROJECT_SETTINGS");
			if (table.Rows.Count > 0)
			{
				// With no row, the stub is returned as constructed, its Id and IsNew untouched.
				settings.Id = Value<Guid>(table.Rows[0], "ID");
				settings.IsNew = false;
				settings.InstantProjectCreation = Value<bool>(table.Rows[0], "INSTANT_PROJECT_CREATION");
			}
			return settings;
		}

		/// <summary>True unless the user hid the tip.</summary>
		public bool IsTipAllowedToShow(ITellaLinConnection connection, Guid userId, string tipName)
		{
			// USER is bracketed because it is an SQL keyword; any matching row, even one of
			// several duplicates, hides the tip.
			return Query(connection, "SELECT TIP FROM TP_HIDDEN_TIPS WHERE [USER] = @p01 AND TIP = @p02", userId, tipName).Rows.Count == 0;
		}

		/// <summary>Hides the tip from the user.</summary>
		public void HideTip(ITellaLinConnection connection, Guid userId, string tipName)
		{
			// Checking first keeps a repeated call from inserting a second row for the same user
			// and tip.
			if (this.IsTipAllowedToShow(connection, userId, tipName))
				Run(connection, "INSERT INTO TP_HIDDEN_TIPS ([USER], TIP) VALUES (@p01, @p02)", userId, tipName);
		}

		/// <summary>
		/// The settings of a user who saved none: the after-logon dialog and quick selection of
		/// the projects of the last 14 days on, the tool tip over the icon, no reminder.
		/// </summary>
		public ITpWatcherSettings DefaultTpWatcherSettings()
		{
			TpWatcherSettingsStub settings = new TpWatcherSettingsStub();
			settings.EnableProjectQuickSelection = true;
			settings.NumberOfQuickSelectedDays = 14;
			settings.ShowDialogAfterLogon = true;
			settings.ToolTip = TpToolTip.NonBooked;
			// The reminder is off, but its interval is still set to 60 minutes, so switching the
			// reminder on starts from that value.
			settings.RemaindUserAfterTimeSpanActivated = false;
			settings.RemaindUserAfterMinutes = 60;
			settings.RecordScreenSaverAsBreakTime = false;
			// These are 80 percent opacity and 5 seconds of visibility for the tool tip.
			settings.OpaquenesInPercent = 80;
			settings.ShowDialogWhenTakingABreak = true;
			settings.ToolTipVisibleInSeconds = 5;
			settings.Precision = 1;
			settings.MinimumTimeEntrySize = 0;
			return settings;
		}

		/// <summary>The client settings of a user who saved none: holidays and weekends shown, times as a clock.</summary>
		public ITpClientSettings DefaultTpClientSettings()
		{
			// Id and IsNew are left as the stub sets them, as in DefaultTpWatcherSettings, so such
			// settings are told apart from loaded ones only by those fields.
			TpClientSettingsStub settings = new TpClientSettingsStub();
			settings.ShowHolidays = true;
			settings.ShowWeekends = true;
			settings.ViewingSystem = ViewingSystem.Clock;
			return settings;
		}

		/// <summary>The user's client settings; the defaults for a user who saved none.</summary>
		public ITpClientSettings LoadTpClientSettings(ITellaLinConnection connection, Guid userId)
		{
			// As in LoadTpWatcherSettings, a missing link or a missing linked row both yield the
			// defaults.
			DataTable table = Query(connection, "SELECT s.* FROM TP_CLIENT_SETTINGS s INNER JOIN TP_ANWENDER u ON u.CLIENT_SETTINGS = s.ID WHERE u.ID = @p01", userId);
			if (table.Rows.Count == 0)
				return this.DefaultTpClientSettings();
			DataRow row = table.Rows[0];
			TpClientSettingsStub settings = new TpClientSettingsStub();
			settings.Id = Value<Guid>(row, "ID");
			settings.IsNew = false;
			settings.ShowHolidays = Value<bool>(row, "HOLIDAYS");
			settings.ViewingSystem = Value<ViewingSystem>(row, "VIEWING_SYSTEM");
			settings.ShowWeekends = Value<bool>(row, "WEEKENDS");
			return settings;
		}

		/// <summary>Stores the settings as the user's client settings.</summary>
		public ITpClientSettings SaveTpClientSettings(ITellaLinConnection connection, Guid userId, ITpClientSettings settings)
		{
			// As with watcher settings, this deletes by Id, inserts, then repoints the user, so a
			// later LoadTpClientSettings finds exactly this row.
			Run(connection, "DELETE FROM TP_CLIENT_SETTINGS WHERE ID = @p01", settings.Id);
			Run(connection, "INSERT INTO TP_CLIENT_SETTINGS (ID, HOLIDAYS, VIEWING_SYSTEM, WEEKENDS) VALUES (@p01, @p02, @p03, @p04)",
				settings.Id, settings.ShowHolidays, settings.ViewingSystem, settings.ShowWeekends);
			Run(connection, "UPDATE TP_ANWENDER SET CLIENT_SETTINGS = @p01 WHERE ID = @p02", settings.Id, userId);
			settings.IsNew = false;
			return settings;
		}

		/// <summary>Stores the settings as the database's one row of project settings.</summary>
		public ITpProjectSettings SaveTpProjectSettings(ITellaLinConnection connection, ITpProjectSettings settings)
		{
			// The settings must implement IEntity, since Id and IsNew are reached only through it;
			// any other object makes this cast throw InvalidCastException.
			IEntity entity = (IEntity)settings;
			// Every row is deleted, not only the one with this Id, so after the insert the table
			// holds exactly this settings row.
			Run(connection, "DELETE FROM TP_PROJECT_SETTINGS");
			Run(connection, "INSERT INTO TP_PROJECT_SETTINGS (ID, INSTANT_PROJECT_CREATION) VALUES (@p01, @p02)", entity.Id, settings.InstantProjectCreation);
			entity.IsNew = false;
			return settings;
		}

		#region Members nothing says what they hold

		/// <summary>
		/// Locally this always throws MethodNotAvailableException naming the connection string;
		/// ConfigurationProviderSwitch sends web service connections to the server instead.
		/// </summary>
		public ITpProfileSettings LoadTpProfileSettings(ITellaLinConnection connection)
		{
			throw new MethodNotAvailableException("LoadTpProfileSettings", "Connection", connection.ConnectionString);
		}

		/// <summary>
		/// This throws just like LoadTpProfileSettings, so nothing is written locally.
		/// </summary>
		public ITpProfileSettings SaveTpProfileSettings(ITellaLinConnection connection, ITpProfileSettings settings)
		{
			throw new MethodNotAvailableException("SaveTpProfileSettings", "Connection", connection.ConnectionString);
		}

		#endregion
	}
}
