namespace TellaLin.Dao.Enums
{
	/// <summary>
	/// What a user's logging is doing.
	/// </summary>
	public enum TimeEntryLoggingState
	{
		/// <summary>The state could not be told.</summary>
		Unknwon = 0,
		/// <summary>Nothing is logged.</summary>
		StandBy = 1,
		/// <summary>Work time is logged.</summary>
		InProgress = 2,
		/// <summary>Same state as <see cref="InProgress"/>.</summary>
		WorkTimeLogging = InProgress,
		/// <summary>The user takes a break.</summary>
		WorkTimePaused = 3,
		/// <summary>Same state as <see cref="WorkTimePaused"/>.</summary>
		BreakTimeLogging = WorkTimePaused
	}
}
