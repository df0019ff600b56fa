using System;
using TellaLin.Dao.Core;

namespace TellaLin.Dao.TimeEntries
{
	/// <summary>
	/// What the time of an entry was used for.
	/// </summary>
	public enum TimeEntryType
	{
		WorkTime = 0,
		Leave = 1,
		Sickness = 2,
		BankHoliday = 3,
		DrivingTime = 4,
		TakeOvertime = 5
	}

	/// <summary>
	/// How time entries are shown.
	/// </summary>
	public enum ViewingSystem
	{
		/// <summary>Hours and minutes (7:30).</summary>
		Clock = 0,
		/// <summary>Hours as a decimal (7.50).</summary>
		Decimal = 1
	}

	/// <summary>
	/// A span of time a user logged. A "*100" figure is hours as a decimal (7.5 for 7 h 30 min).
	/// </summary>
	public interface ITimeEntry : IAuditEntity
	{
		long TextColor { get; set; }
		long BackgroundColor { get; set; }
		Guid TimeEntryId { get; }
		Guid UserId { get; set; }
		DateTime LogonTime { get; set; }
		double LogonTime100 { get; }
		DateTime LogoffTime { get; set; }
		double LogoffTime100 { get; }
		string Description { get; set; }
		TimeEntryType Usage { get; set; }
		bool IsWorkTime { get; }
		bool IsTakeOvertime { get; }
		bool IsBankHoliday { get; }
		bool IsSickness { get; }
		bool IsLeave { get; }
		bool IsDrivingTime { get; }
		double BreakTime100 { get; set; }
		DateTime BreakTime { get; }
		DateTime LogonDate { get; }
		DateTime LogoffDate { get; }
		double Duration100 { get; }
		TimeSpan DurationTimeSpan { get; }
		double DurationAsDay { get; set; }
		double WorkTime100 { get; set; }
		double LeaveAsDays { get; }
		double Leave100 { get; }
		TimeSpan Leave { get; }
		double SickAsDays { get; }
		double Sick100 { get; }
		TimeSpan Sick { get; }
		double DrivingTimeAsDays { get; }
		double DrivingTime100 { get; }
		TimeSpan DrivingTime { get; }
		double TakenOvertimeAsDays { get; }
		double TakenOvertime100 { get; }
		TimeSpan TakenOvertime { get; }
		TimeSpan Worktime { get; }
		bool IsPaid { get; set; }
		int Days { get; }
		bool IsVirtual { get; set; }
		Guid ProjectId { get; set; }
	}

	/// <summary>
	/// The entry a user is logging now.
	/// </summary>
	public interface IActiveTimeEntry : ITimeEntry
	{
		string ProjectName { get; }
		string LogonName { get; }
		/// <summary>When the running break began.</summary>
		DateTime BreakStartTime { get; }
	}

	/// <summary>
	/// A time entry, as the services hand it on. Duration runs from logon to logoff time, or to
	/// now while no logoff time is set; work time is the duration less the break.
	/// </summary>
	[Serializable]
	public class TimeEntryStub : EntityStub, ITimeEntry
	{
		public long TextColor { get; set; }
		public long BackgroundColor { get; set; }
		public Guid UserId { get; set; }
		public DateTime LogonTime { get; set; }
		public DateTime LogoffTime { get; set; }
		public string Description { get; set; }
		public TimeEntryType Usage { get; set; }
		/// <summary>The hours of break, as a decimal.</summary>
		public double BreakTime100 { get; set; }
		/// <summary>The entry's length in days, as for leave (1 or 0.5).</summary>
		public double DurationAsDay { get; set; }
		public bool IsPaid { get; set; }
		public bool IsVirtual { get; set; }
		public Guid ProjectId { get; set; }

		/// <summary>The entry's id, the same as <see cref="EntityStub.Id"/>.</summary>
		public Guid TimeEntryId
		{
			get { return this.Id; }
		}
		/// <summary>The time of day of the logon, as hours.</summary>
		public double LogonTime100
		{
			get { return this.LogonTime.TimeOfDay.TotalHours; }
		}
		/// <summary>The time of day of the logoff, as hours.</summary>
		public double LogoffTime100
		{
			get { return this.LogoffTime.TimeOfDay.TotalHours; }
		}
		public bool IsWorkTime
		{
			get { return this.Usage == TimeEntryType.WorkTime; }
		}
		public bool IsTakeOvertime
		{
			get { return this.Usage == TimeEntryType.TakeOvertime; }
		}
		public bool IsBankHoliday
		{
			get { return this.Usage == TimeEntryType.BankHoliday; }
		}
		public bool IsSickness
		{
			get { return this.Usage == TimeEntryType.Sickness; }
		}
		public bool IsLeave
		{
			get { return this.Usage == TimeEntryType.Leave; }
		}
		public bool IsDrivingTime
		{
			get { return this.Usage == TimeEntryType.DrivingTime; }
		}
		/// <summary>The break as a time of day (00:30:00 for half an hour).</summary>
		public DateTime BreakTime
		{
			get { return DateTime.MinValue.AddHours(this.BreakTime100); }
		}
		public DateTime LogonDate
		{
			get { return this.LogonTime.Date; }
		}
		public DateTime LogoffDate
		{
			get { return this.LogoffTime.Date; }
		}
		/// <summary>From logon to logoff time, or to now while no logoff time is set.</summary>
		public TimeSpan DurationTimeSpan
		{
			get { return (this.LogoffTime == DateTime.MinValue ? DateTime.Now : this.LogoffTime) - this.LogonTime; }
		}
		public double Duration100
		{
			get { return this.DurationTimeSpan.TotalHours; }
		}
		/// <summary>The duration less the break; setting it sets the break to the rest of the duration.</summary>
		public double WorkTime100
		{
			get { return this.Duration100 - this.BreakTime100; }
			set { this.BreakTime100 = this.Duration100 - value; }
		}
		public TimeSpan Worktime
		{
			get { return TimeSpan.FromHours(this.WorkTime100); }
		}
		/// <summary>The calendar days from logon to logoff date, both counted.</summary>
		public int Days
		{
			get { return (this.LogoffDate - this.LogonDate).Days + 1; }
		}
		public TimeSpan Leave
		{
			get { return this.IsLeave ? this.Worktime : TimeSpan.Zero; }
		}
		public double Leave100
		{
			get { return this.Leave.TotalHours; }
		}
		public double LeaveAsDays
		{
			get { return this.IsLeave ? this.DurationAsDay : 0.0; }
		}
		public TimeSpan Sick
		{
			get { return this.IsSickness ? this.Worktime : TimeSpan.Zero; }
		}
		public double Sick100
		{
			get { return this.Sick.TotalHours; }
		}
		public double SickAsDays
		{
			get { return this.IsSickness ? this.DurationAsDay : 0.0; }
		}
		public TimeSpan DrivingTime
		{
			get { return this.IsDrivingTime ? this.Worktime : TimeSpan.Zero; }
		}
		public double DrivingTime100
		{
			get { return this.DrivingTime.TotalHours; }
		}
		public double DrivingTimeAsDays
		{
			get { return this.IsDrivingTime ? this.DurationAsDay : 0.0; }
		}
		public TimeSpan TakenOvertime
		{
			get { return this.IsTakeOvertime ? this.Worktime : TimeSpan.Zero; }
		}
		public double TakenOvertime100
		{
			get { return this.TakenOvertime.TotalHours; }
		}
		public double TakenOvertimeAsDays
		{
			get { return this.IsTakeOvertime ? this.DurationAsDay : 0.0; }
		}
	}

	/// <summary>
	/// The entry a user is logging now, as the services hand it on.
	/// </summary>
	[Serializable]
	public class ActiveTimeEntryStub : TimeEntryStub, IActiveTimeEntry
	{
		public string ProjectName { get; set; }
		public string LogonName { get; set; }
		/// <summary>When the running break began; DateTime.MinValue while none runs.</summary>
		public DateTime BreakStartTime { get; set; }
	}

	/// <summary>
	/// A stored filter of time entries.
	/// </summary>
	public interface ITimeEntryFilter
	{
	}

	/// <summary>
	/// A stored filter of time entries, as the services hand it on.
	/// </summary>
	[Serializable]
	public class TimeEntryFilterStub : EntityStub, ITimeEntryFilter
	{
	}

	/// <summary>
	/// What stored filters are searched by.
	/// </summary>
	public interface ITimeEntryFilterSearch
	{
	}

	/// <summary>
	/// What stored filters are searched by, as the services hand it on.
	/// </summary>
	[Serializable]
	public class TimeEntryFilterSearchStub : EntityStub, ITimeEntryFilterSearch
	{
	}

	/// <summary>
	/// A user and a logon time of his entries.
	/// </summary>
	public interface ITimeEntryRangeProjection
	{
	}

	/// <summary>
	/// A user and a logon time of his entries, as the services hand it on.
	/// </summary>
	[Serializable]
	public class TimeEntryRangeProjectionStub : EntityStub, ITimeEntryRangeProjection
	{
		public Guid UserId { get; set; }
		public DateTime LogonTime { get; set; }
	}

	/// <summary>
	/// The first and the last logon of a user's entries.
	/// </summary>
	[Serializable]
	public class TimeEntryRange
	{
		public DateTime? FirstEntry { get; set; }
		public DateTime? LastEntry { get; set; }
	}
}
