using System;
using TellaLin.Dao.Core;

namespace TellaLin.Dao.Users
{
	/// <summary>
	/// The user a summary belongs to.
	/// </summary>
	public interface IUserSummary
	{
		/// <summary>The user's id.</summary>
		Guid UserId { get; set; }
	}

	/// <summary>
	/// The figures of one user's month. Times are hours as a decimal.
	/// </summary>
	public interface ISummary : IAuditEntity, IUserSummary
	{
		int Month { get; set; }
		int Year { get; set; }
		double EstimatedWorktime { get; set; }
		double Overtime { get; set; }
		double Breaktime { get; set; }
		double Drivetime { get; set; }
		double Sparetime { get; set; }
		double Worktime { get; set; }
		double TakenOvertime { get; set; }
		double Leave { get; set; }
		double LeaveAsDays { get; set; }
		double Sick { get; set; }
		double SickAsDays { get; set; }
		double SickAsDaysInYear { get; set; }
		double TotalOvertime { get; set; }
		bool Locked { get; set; }
		double WorktimeUntilDate { get; set; }
		double OvertimeUntilDate { get; set; }
		double EstimatedWorktimeUntilDate { get; set; }
		double TotalOvertimeUntilDate { get; set; }
		/// <summary>The first day of the month.</summary>
		DateTime Date { get; }
		OvertimeCutMode OvertimeCutMode { get; set; }
		bool IsOvertimePaid { get; set; }
		bool IsOvertimeCut { get; set; }
		double PaidOvertime { get; set; }
		double RemainingLeaveAsDaysInYear { get; set; }
		double LeaveAsDaysInYear { get; set; }
		double ChargingJourneyTime { get; set; }
		Guid DistrictId { get; set; }
		Guid CountryId { get; set; }
		int AnnualVacation { get; set; }
		double MaximumOvertime { get; set; }
		double RemainingLeaveAsDays { get; set; }
		/// <summary>The lock state as loaded; null when not loaded.</summary>
		bool? OrgLocked { get; set; }
		/// <summary>True when the lock state differs from the one loaded.</summary>
		bool LockingChanged { get; }
		/// <summary>Takes the current lock state as the one loaded.</summary>
		void ResetLockingChange();
	}

	/// <summary>
	/// The figures of one user's month, as the services hand them on.
	/// </summary>
	[Serializable]
	public class SummaryStub : EntityStub, ISummary
	{
		public Guid UserId { get; set; }
		public int Month { get; set; }
		public int Year { get; set; }
		public double EstimatedWorktime { get; set; }
		public double Overtime { get; set; }
		public double Breaktime { get; set; }
		public double Drivetime { get; set; }
		public double Sparetime { get; set; }
		public double Worktime { get; set; }
		public double TakenOvertime { get; set; }
		public double Leave { get; set; }
		public double LeaveAsDays { get; set; }
		public double Sick { get; set; }
		public double SickAsDays { get; set; }
		public double SickAsDaysInYear { get; set; }
		public double TotalOvertime { get; set; }
		public bool Locked { get; set; }
		public double WorktimeUntilDate { get; set; }
		public double OvertimeUntilDate { get; set; }
		public double EstimatedWorktimeUntilDate { get; set; }
		public double TotalOvertimeUntilDate { get; set; }
		public OvertimeCutMode OvertimeCutMode { get; set; }
		public bool IsOvertimePaid { get; set; }
		public bool IsOvertimeCut { get; set; }
		public double PaidOvertime { get; set; }
		public double RemainingLeaveAsDaysInYear { get; set; }
		public double LeaveAsDaysInYear { get; set; }
		public double ChargingJourneyTime { get; set; }
		public Guid DistrictId { get; set; }
		public Guid CountryId { get; set; }
		public int AnnualVacation { get; set; }
		public double MaximumOvertime { get; set; }
		public double RemainingLeaveAsDays { get; set; }
		public bool? OrgLocked { get; set; }

		/// <summary>The first day of the month; DateTime.MinValue while month or year is unset.</summary>
		public DateTime Date
		{
			get
			{
				if (this.Year < 1 || this.Month < 1 || this.Month > 12)
					return DateTime.MinValue;
				return new DateTime(this.Year, this.Month, 1);
			}
		}

		/// <summary>True when the lock state differs from the one loaded.</summary>
		public bool LockingChanged
		{
			get { return this.OrgLocked.HasValue && this.OrgLocked.Value != this.Locked; }
		}

		/// <summary>Takes the current lock state as the one loaded.</summary>
		public void ResetLockingChange()
		{
			this.OrgLocked = this.Locked;
		}
	}

	/// <summary>
	/// The figures of one user's day. Times are hours as a decimal.
	/// </summary>
	public interface IDailyBasedSummary
	{
		DateTime Date { get; }
		double EstimatedWorktime { get; }
		double Overtime { get; }
		double Worktime { get; }
		double Sick { get; }
		double TakenOvertime { get; }
		double Leave { get; }
	}

	/// <summary>
	/// The figures of one user's day, as the services hand them on.
	/// </summary>
	[Serializable]
	public class DailyBasedSummaryStub : EntityStub, IDailyBasedSummary
	{
		public DateTime Date { get; set; }
		public double EstimatedWorktime { get; set; }
		public double Overtime { get; set; }
		public double Worktime { get; set; }
		public double Sick { get; set; }
		public double TakenOvertime { get; set; }
		public double Leave { get; set; }
	}

	/// <summary>
	/// What summaries are searched by.
	/// </summary>
	public interface ISummarySearch
	{
	}

	/// <summary>
	/// What summaries are searched by, as the services hand it on.
	/// </summary>
	[Serializable]
	public class SummarySearchStub : EntityStub, ISummarySearch
	{
	}

	/// <summary>
	/// The outcome of saving a summary.
	/// </summary>
	public enum SummaryResult
	{
		/// <summary>The summary was saved.</summary>
		Saved = 0,
		/// <summary>The month is locked; nothing was saved.</summary>
		Locked = 1
	}
}
