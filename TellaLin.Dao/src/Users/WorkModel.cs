using System;
using TellaLin.Dao.Core;

namespace TellaLin.Dao.Users
{
	/// <summary>
	/// The work planned for one day of the week.
	/// </summary>
	public interface IWorkday : IEntity
	{
		bool HasToWork { get; set; }
		bool IsTimeFrameDefined { get; set; }
		DateTime BeginOfWork { get; set; }
		DateTime EndOfWork { get; set; }
		bool IsBreakDefined { get; set; }
		DateTime BeginOfBreak { get; set; }
		DateTime EndOfBreak { get; set; }
		/// <summary>The hours of work planned, as a decimal (7.5 for 7 h 30 min).</summary>
		double EstimatedWorkTime { get; set; }
		/// <summary>The hours of the planned break, as a decimal.</summary>
		double EstimatedBreakTime { get; }
	}

	/// <summary>
	/// The work planned for one day of the week, as the services hand it on.
	/// </summary>
	[Serializable]
	public class WorkdayStub : EntityStub, IWorkday
	{
		public bool HasToWork { get; set; }
		public bool IsTimeFrameDefined { get; set; }
		public DateTime BeginOfWork { get; set; }
		public DateTime EndOfWork { get; set; }
		public bool IsBreakDefined { get; set; }
		public DateTime BeginOfBreak { get; set; }
		public DateTime EndOfBreak { get; set; }
		public double EstimatedWorkTime { get; set; }

		/// <summary>The hours from begin to end of break when a break is defined, else 0.</summary>
		public double EstimatedBreakTime
		{
			get { return this.IsBreakDefined ? (this.EndOfBreak - this.BeginOfBreak).TotalHours : 0.0; }
		}
	}

	/// <summary>
	/// A user's week of work.
	/// </summary>
	public interface IWorkModel : IEntity
	{
		IWorkday Monday { get; }
		IWorkday Tuesday { get; }
		IWorkday Wednesday { get; }
		IWorkday Thursday { get; }
		IWorkday Friday { get; }
		IWorkday Saturday { get; }
		IWorkday Sunday { get; }
	}

	/// <summary>
	/// A user's week of work, as the services hand it on.
	/// </summary>
	[Serializable]
	public class WorkModelStub : EntityStub, IWorkModel
	{
		/// <summary>The first day the model is valid on.</summary>
		public DateTime ValidSince { get; set; }
		public WorkdayStub Monday { get; set; }
		public WorkdayStub Tuesday { get; set; }
		public WorkdayStub Wednesday { get; set; }
		public WorkdayStub Thursday { get; set; }
		public WorkdayStub Friday { get; set; }
		public WorkdayStub Saturday { get; set; }
		public WorkdayStub Sunday { get; set; }

		IWorkday IWorkModel.Monday { get { return this.Monday; } }
		IWorkday IWorkModel.Tuesday { get { return this.Tuesday; } }
		IWorkday IWorkModel.Wednesday { get { return this.Wednesday; } }
		IWorkday IWorkModel.Thursday { get { return this.Thursday; } }
		IWorkday IWorkModel.Friday { get { return this.Friday; } }
		IWorkday IWorkModel.Saturday { get { return this.Saturday; } }
		IWorkday IWorkModel.Sunday { get { return this.Sunday; } }
	}
}
