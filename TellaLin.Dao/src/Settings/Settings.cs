using System;
using TellaLin.Dao.Core;
using TellaLin.Dao.TimeEntries;

namespace TellaLin.Dao.Settings
{
	/// <summary>
	/// How the Watcher shows what is being logged.
	/// </summary>
	public enum TpToolTip
	{
		/// <summary>A tool tip over the tray icon.</summary>
		NonBooked = 0,
		/// <summary>A tool tip that shows only while the pointer rests on the icon.</summary>
		MomentaryInformation = 1,
		/// <summary>A balloon at the tray icon.</summary>
		BalloonTip = 2,
		/// <summary>A small information window.</summary>
		InformationWindow = 3,
		/// <summary>Special days; the web server's setting, shown as <see cref="NonBooked"/>.</summary>
		SpecialDays = 4
	}

	/// <summary>
	/// A user's settings of the Watcher.
	/// </summary>
	public interface ITpWatcherSettings : IEntity
	{
		bool EnableProjectQuickSelection { get; set; }
		int NumberOfQuickSelectedDays { get; set; }
		bool ShowDialogAfterLogon { get; set; }
		TpToolTip ToolTip { get; set; }
		bool RemaindUserAfterTimeSpanActivated { get; set; }
		TimeSpan RemaindUserAfterTimeSpan { get; }
		bool RecordScreenSaverAsBreakTime { get; set; }
		int OpaquenesInPercent { get; set; }
		bool ShowDialogWhenTakingABreak { get; set; }
		int ToolTipVisibleInSeconds { get; set; }
		int Precision { get; set; }
		int RemaindUserAfterMinutes { get; set; }
		bool RecordBreakTimeAsSeparateEntries { get; set; }
		int MinimumTimeEntrySize { get; set; }
	}

	/// <summary>
	/// A user's settings of the Watcher, as the services hand them on.
	/// </summary>
	[Serializable]
	public class TpWatcherSettingsStub : EntityStub, ITpWatcherSettings
	{
		public bool EnableProjectQuickSelection { get; set; }
		public int NumberOfQuickSelectedDays { get; set; }
		public bool ShowDialogAfterLogon { get; set; }
		public TpToolTip ToolTip { get; set; }
		public bool RemaindUserAfterTimeSpanActivated { get; set; }
		public bool RecordScreenSaverAsBreakTime { get; set; }
		public int OpaquenesInPercent { get; set; }
		public bool ShowDialogWhenTakingABreak { get; set; }
		public int ToolTipVisibleInSeconds { get; set; }
		public int Precision { get; set; }
		public int RemaindUserAfterMinutes { get; set; }
		public bool RecordBreakTimeAsSeparateEntries { get; set; }
		public int MinimumTimeEntrySize { get; set; }

		/// <summary>The time after which the user is reminded, from <see cref="RemaindUserAfterMinutes"/>.</summary>
		public TimeSpan RemaindUserAfterTimeSpan
		{
			get { return TimeSpan.FromMinutes(this.RemaindUserAfterMinutes); }
		}
	}

	/// <summary>
	/// A user's settings of the main client.
	/// </summary>
	public interface ITpClientSettings : IEntity
	{
		bool ShowHolidays { get; set; }
		ViewingSystem ViewingSystem { get; set; }
		bool ShowWeekends { get; set; }
	}

	/// <summary>
	/// A user's settings of the main client, as the services hand them on.
	/// </summary>
	[Serializable]
	public class TpClientSettingsStub : EntityStub, ITpClientSettings
	{
		public bool ShowHolidays { get; set; }
		public ViewingSystem ViewingSystem { get; set; }
		public bool ShowWeekends { get; set; }
	}

	/// <summary>
	/// The settings of a database's profile.
	/// </summary>
	public interface ITpProfileSettings
	{
	}

	/// <summary>
	/// The settings of a database's profile, as the services hand them on.
	/// </summary>
	[Serializable]
	public class TpProfileSettingsStub : EntityStub, ITpProfileSettings
	{
	}

	/// <summary>
	/// The settings of a database's projects.
	/// </summary>
	public interface ITpProjectSettings
	{
		/// <summary>True when users may create a project by typing its name.</summary>
		bool InstantProjectCreation { get; set; }
	}

	/// <summary>
	/// The settings of a database's projects, as the services hand them on.
	/// </summary>
	[Serializable]
	public class TpProjectSettingsStub : EntityStub, ITpProjectSettings
	{
		public bool InstantProjectCreation { get; set; }
	}
}
