using System;
using System.Data;
using TellaLin.Dao;
using TellaLin.Dao.Enums;
using TellaLin.Dao.TimeEntries;
using TellaLin.Interfaces.TimeEntrfyLoggingService;

namespace TellaLin.Business
{
	/// <summary>
	/// The local logging service. A user has at most one active entry (TP_ACTIVE_ENTRIES): start
	/// ends a running one into a finished time entry (TP_ENTRIES) and opens a new one; a break
	/// sets its break start, going on adds the break to its break time; end saves it as a
	/// finished entry, at its set logoff time if one was saved, else now; cancel drops it. The
	/// logging state comes from the active entry alone.
	/// </summary>
	public class TimeEntryLoggingService : BusinessServiceBase, ITimeEntryLoggingService
	{
		/// <summary>The state of the user's active entry.</summary>
		public TimeEntryLoggingState GetUserLoggingState(ITellaLinConnection connection, Guid userId)
		{
			return this.GetTimeEntryLoggingState(this.LoadActiveTimeEntry(connection, userId));
		}

		/// <summary>StandBy without an entry, WorkTimePaused while its break runs, else InProgress.</summary>
		public TimeEntryLoggingState GetTimeEntryLoggingState(IActiveTimeEntry timeEntry)
		{
			if (timeEntry == null)
				return TimeEntryLoggingState.StandBy;
			return timeEntry.BreakStartTime != DateTime.MinValue ? TimeEntryLoggingState.WorkTimePaused : TimeEntryLoggingState.InProgress;
		}

		/// <summary>Ends a running entry and opens a new one for the project and task, from now on.</summary>
		public void StartWorkTimeLogging(ITellaLinConnection connection, Guid userId, Guid projectId, string taskDescription)
		{
			this.EndLogging(connection, userId);
			Run(connection, "INSERT INTO TP_ACTIVE_ENTRIES (ID, [USER], PROJECT, LOGON, DESCRIPTION, BREAKTIME) VALUES (@p01, @p02, @p03, @p04, @p05, @p06)",
				Guid.NewGuid(), userId, projectId, DateTime.Now, taskDescription, 0.0);
		}

		/// <summary>Begins a break of the running entry now.</summary>
		public void StartBreakTimeLogging(ITellaLinConnection connection, Guid userId)
		{
			Run(connection, "UPDATE TP_ACTIVE_ENTRIES SET BREAK_START = @p01 WHERE [USER] = @p02 AND BREAK_START IS NULL", DateTime.Now, userId);
		}

		/// <summary>Ends the running break: its length is added to the entry's break time.</summary>
		public void CommitLogging(ITellaLinConnection connection, Guid userId)
		{
			IActiveTimeEntry entry = this.LoadActiveTimeEntry(connection, userId);
			if (entry == null || entry.BreakStartTime == DateTime.MinValue)
				return;
			double breakTime = entry.BreakTime100 + (DateTime.Now - entry.BreakStartTime).TotalHours;
			Run(connection, "UPDATE TP_ACTIVE_ENTRIES SET BREAKTIME = @p01, BREAK_START = NULL WHERE ID = @p02", breakTime, entry.Id);
		}

		/// <summary>Saves the active entry as a finished time entry and drops it; a running break counts as break.</summary>
		public void EndLogging(ITellaLinConnection connection, Guid userId)
		{
			this.CommitLogging(connection, userId);
			IActiveTimeEntry entry = this.LoadActiveTimeEntry(connection, userId);
			if (entry == null)
				return;
			TimeEntryStub finished = new TimeEntryStub();
			finished.LogonTime = entry.LogonTime;
			finished.LogoffTime = entry.LogoffTime != DateTime.MinValue ? entry.LogoffTime : DateTime.Now;
			finished.BreakTime100 = entry.BreakTime100;
			Run(connection, "INSERT INTO TP_ENTRIES (ID, [USER], PROJECT, LOGON, LOGOFF, DESCRIPTION, SPECIAL, BREAKTIME, DURATION, DURATIONASDAY, WORKTIME, IS_PAID, CREATED, CREATED_BY, LASTUPDATE, LASTUPDATE_BY) VALUES (@p01, @p02, @p03, @p04, @p05, @p06, @p07, @p08, @p09, @p10, @p11, @p12, @p13, @p14, @p15, @p16)",
				finished.Id, userId, entry.ProjectId, finished.LogonTime, finished.LogoffTime, entry.Description, TimeEntryType.WorkTime, finished.BreakTime100,
				finished.Duration100, 0.0, finished.WorkTime100, false, DateTime.Now, userId, DateTime.Now, userId);
			Run(connection, "DELETE FROM TP_ACTIVE_ENTRIES WHERE ID = @p01", entry.Id);
		}

		/// <summary>Drops the active entry.</summary>
		public void CancelLogging(ITellaLinConnection connection, Guid userId)
		{
			Run(connection, "DELETE FROM TP_ACTIVE_ENTRIES WHERE [USER] = @p01", userId);
		}

		/// <summary>The user's active entry with its project and logon name; null when none runs.</summary>
		public IActiveTimeEntry LoadActiveTimeEntry(ITellaLinConnection connection, Guid userId)
		{
			DataTable table = Query(connection,
				"SELECT a.ID, a.[USER], a.PROJECT, a.LOGON, a.LOGOFF, a.DESCRIPTION, a.BREAKTIME, a.BREAK_START, p.PROJECT AS PROJECTNAME, u.LOGON AS LOGONNAME FROM TP_ACTIVE_ENTRIES a LEFT JOIN TP_PROJECTS p ON a.PROJECT = p.ID LEFT JOIN TP_ANWENDER u ON a.[USER] = u.ID WHERE a.[USER] = @p01",
				userId);
			if (table.Rows.Count == 0)
				return null;
			DataRow row = table.Rows[0];
			ActiveTimeEntryStub entry = new ActiveTimeEntryStub();
			entry.Id = Value<Guid>(row, "ID");
			entry.IsNew = false;
			entry.UserId = Value<Guid>(row, "USER");
			entry.ProjectId = Value<Guid>(row, "PROJECT");
			entry.LogonTime = Value<DateTime>(row, "LOGON");
			entry.LogoffTime = Value<DateTime>(row, "LOGOFF");
			entry.Description = Value<string>(row, "DESCRIPTION");
			entry.BreakTime100 = Value<double>(row, "BREAKTIME");
			entry.BreakStartTime = Value<DateTime>(row, "BREAK_START");
			entry.ProjectName = Value<string>(row, "PROJECTNAME");
			entry.LogonName = Value<string>(row, "LOGONNAME");
			return entry;
		}

		/// <summary>Keeps the entry's edited logon time, project, description, break and set logoff time.</summary>
		public IActiveTimeEntry SaveActiveTimeEntry(ITellaLinConnection connection, IActiveTimeEntry timeEntry)
		{
			Run(connection, "UPDATE TP_ACTIVE_ENTRIES SET LOGON = @p01, PROJECT = @p02, DESCRIPTION = @p03, BREAKTIME = @p04, LOGOFF = @p05 WHERE ID = @p06",
				timeEntry.LogonTime, timeEntry.ProjectId, timeEntry.Description, timeEntry.BreakTime100,
				timeEntry.LogoffTime != DateTime.MinValue ? (object)timeEntry.LogoffTime : null, timeEntry.Id);
			return this.LoadActiveTimeEntry(connection, timeEntry.UserId);
		}
	}
}
