using System;
using System.Collections.Generic;
using System.Data;
using PrilaVia.Utils;
using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Interfaces;
using TellaLin.Interfaces.Core;

namespace TellaLin.Business
{
	/// <summary>
	/// The local work model service: a user's weeks of work, each valid from its date on.
	/// </summary>
	public class WorkModelService : BusinessServiceBase, IWorkModelService
	{
		private static readonly string[] Days = { "SUNDAY", "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY" };

		/// <summary>
		/// A new work model valid from the date: Monday to Friday eight hours of work from the
		/// given begin, with half an hour of break after four hours; the weekend free.
		/// </summary>
		public IWorkModel CreateWorkModel(DateTime validSince, TimeSpan defaultBeginOfWork)
		{
			WorkModelStub model = new WorkModelStub();
			model.ValidSince = validSince;
			model.Monday = Workday(validSince, defaultBeginOfWork, true);
			model.Tuesday = Workday(validSince, defaultBeginOfWork, true);
			model.Wednesday = Workday(validSince, defaultBeginOfWork, true);
			model.Thursday = Workday(validSince, defaultBeginOfWork, true);
			model.Friday = Workday(validSince, defaultBeginOfWork, true);
			model.Saturday = Workday(validSince, defaultBeginOfWork, false);
			model.Sunday = Workday(validSince, defaultBeginOfWork, false);
			return model;
		}

		private static WorkdayStub Workday(DateTime date, TimeSpan beginOfWork, bool hasToWork)
		{
			WorkdayStub day = new WorkdayStub();
			day.HasToWork = hasToWork;
			day.IsTimeFrameDefined = hasToWork;
			day.IsBreakDefined = hasToWork;
			day.BeginOfWork = date.Date.Add(beginOfWork);
			day.BeginOfBreak = day.BeginOfWork.AddHours(4);
			day.EndOfBreak = day.BeginOfBreak.AddMinutes(30);
			day.EndOfWork = day.BeginOfWork.AddHours(8.5);
			day.EstimatedWorkTime = hasToWork ? 8.0 : 0.0;
			return day;
		}

		/// <summary>Stores the work model with its seven days.</summary>
		public IWorkModel SaveWorkModel(ITellaLinConnection connection, IWorkModel workmodel)
		{
			IWorkday[] days = { workmodel.Sunday, workmodel.Monday, workmodel.Tuesday, workmodel.Wednesday, workmodel.Thursday, workmodel.Friday, workmodel.Saturday };
			foreach (IWorkday day in days)
			{
				Run(connection, "DELETE FROM TP_WORKDAYMODEL WHERE ID = @p01", day.Id);
				Run(connection, "INSERT INTO TP_WORKDAYMODEL (ID, HASTOWORK, WORKTIME, TIMEFRAME_DEFINED, BEGINOFWORK, ENDOFWORK, BREAK_DEFINED, BEGINOFBREAK, ENDOFBREAK) VALUES (@p01, @p02, @p03, @p04, @p05, @p06, @p07, @p08, @p09)",
					day.Id, day.HasToWork, day.EstimatedWorkTime, day.IsTimeFrameDefined, day.BeginOfWork, day.EndOfWork, day.IsBreakDefined, day.BeginOfBreak, day.EndOfBreak);
			}
			WorkModelStub stub = workmodel as WorkModelStub;
			Run(connection, "DELETE FROM TP_WORKMODEL WHERE ID = @p01", workmodel.Id);
			Run(connection, "INSERT INTO TP_WORKMODEL (ID, VALIDSINCE, SUNDAY, MONDAY, TUESDAY, WEDNESDAY, THURSDAY, FRIDAY, SATURDAY) VALUES (@p01, @p02, @p03, @p04, @p05, @p06, @p07, @p08, @p09)",
				workmodel.Id, stub != null ? stub.ValidSince : DateTime.MinValue, days[0], days[1], days[2], days[3], days[4], days[5], days[6]);
			workmodel.IsNew = false;
			return workmodel;
		}

		/// <summary>The user's workday for the date, from the newest of his work models valid on that date; null when none is.</summary>
		public IWorkday GetWorkDayModel(ITellaLinConnection connection, Guid userId, DateTime date)
		{
			DataRow model = ModelValidOn(connection, userId, date);
			return model != null ? LoadWorkday(connection, Value<Guid>(model, Days[(int)date.DayOfWeek])) : null;
		}

		/// <summary>The newest of the user's work models valid on the date, with its days; null when none is.</summary>
		public IWorkModel GetWorkModel(ITellaLinConnection connection, Guid userId, DateTime date)
		{
			DataRow model = ModelValidOn(connection, userId, date);
			return model != null ? ToWorkModel(connection, model) : null;
		}

		/// <summary>
		/// Each date of the range that has a workday, with the workday GetWorkDayModel gives for it,
		/// its times moved to that date (the web service's callers key the days by their begin of work).
		/// </summary>
		public Dictionary<DateTime, IWorkday> GetWorkDayModels(ITellaLinConnection connection, Guid userId, DateTime startDate, DateTime endDate)
		{
			Dictionary<DateTime, IWorkday> days = new Dictionary<DateTime, IWorkday>();
			for (DateTime date = startDate.Date; date <= endDate.Date; date = date.AddDays(1))
			{
				IWorkday day = this.GetWorkDayModel(connection, userId, date);
				if (day == null)
					continue;
				TimeSpan shift = date - day.BeginOfWork.Date;
				day.BeginOfWork = day.BeginOfWork.Add(shift);
				day.EndOfWork = day.EndOfWork.Add(shift);
				day.BeginOfBreak = day.BeginOfBreak.Add(shift);
				day.EndOfBreak = day.EndOfBreak.Add(shift);
				days[date] = day;
			}
			return days;
		}

		/// <summary>The stored work model with its seven days; null when none has the id.</summary>
		public IWorkModel LoadWorkModel(ITellaLinConnection connection, Guid workModelId)
		{
			DataTable table = Query(connection, "SELECT * FROM TP_WORKMODEL WHERE ID = @p01", workModelId);
			return table.Rows.Count > 0 ? ToWorkModel(connection, table.Rows[0]) : null;
		}

		/// <summary>Deletes the work model, its days and its links to users.</summary>
		public void DeleteWorkModel(ITellaLinConnection connection, Guid workModelId)
		{
			foreach (DataRow model in Query(connection, "SELECT * FROM TP_WORKMODEL WHERE ID = @p01", workModelId).Rows)
			{
				foreach (string day in Days)
					Run(connection, "DELETE FROM TP_WORKDAYMODEL WHERE ID = @p01", Value<Guid>(model, day));
			}
			Run(connection, "DELETE FROM TP_WORKMODEL WHERE ID = @p01", workModelId);
			Run(connection, "DELETE FROM TP_ANWENDER_WORKMODELLIST WHERE PROPERTY = @p01", workModelId);
			Run(connection, "UPDATE TP_ANWENDER SET DEFAULT_WORKMODEL = NULL WHERE DEFAULT_WORKMODEL = @p01", workModelId);
		}

		/// <summary>A copy of the work model with new ids for it and its days; not stored.</summary>
		public IWorkModel CopyWorkModel(IWorkModel model)
		{
			WorkModelStub copy = new WorkModelStub();
			copy.ValidSince = model is WorkModelStub ? ((WorkModelStub)model).ValidSince : DateTime.MinValue;
			copy.Monday = CopyDay(model.Monday);
			copy.Tuesday = CopyDay(model.Tuesday);
			copy.Wednesday = CopyDay(model.Wednesday);
			copy.Thursday = CopyDay(model.Thursday);
			copy.Friday = CopyDay(model.Friday);
			copy.Saturday = CopyDay(model.Saturday);
			copy.Sunday = CopyDay(model.Sunday);
			return copy;
		}

		private static WorkdayStub CopyDay(IWorkday day)
		{
			WorkdayStub copy = ObjectHelper.ForceClone<WorkdayStub, IWorkday>(day);
			copy.Id = Guid.NewGuid();
			copy.IsNew = true;
			return copy;
		}

		private static DataRow ModelValidOn(ITellaLinConnection connection, Guid userId, DateTime date)
		{
			DataTable models = Query(connection,
				"SELECT * FROM TP_WORKMODEL WHERE (ID IN (SELECT PROPERTY FROM TP_ANWENDER_WORKMODELLIST WHERE PARENTOBJECT = @p01) OR ID IN (SELECT DEFAULT_WORKMODEL FROM TP_ANWENDER WHERE ID = @p01)) AND (VALIDSINCE IS NULL OR VALIDSINCE <= @p02) ORDER BY VALIDSINCE DESC",
				userId, date);
			return models.Rows.Count > 0 ? models.Rows[0] : null;
		}

		private static WorkModelStub ToWorkModel(ITellaLinConnection connection, DataRow row)
		{
			WorkModelStub model = new WorkModelStub();
			model.Id = Value<Guid>(row, "ID");
			model.IsNew = false;
			model.ValidSince = Value<DateTime>(row, "VALIDSINCE");
			model.Monday = LoadWorkday(connection, Value<Guid>(row, "MONDAY"));
			model.Tuesday = LoadWorkday(connection, Value<Guid>(row, "TUESDAY"));
			model.Wednesday = LoadWorkday(connection, Value<Guid>(row, "WEDNESDAY"));
			model.Thursday = LoadWorkday(connection, Value<Guid>(row, "THURSDAY"));
			model.Friday = LoadWorkday(connection, Value<Guid>(row, "FRIDAY"));
			model.Saturday = LoadWorkday(connection, Value<Guid>(row, "SATURDAY"));
			model.Sunday = LoadWorkday(connection, Value<Guid>(row, "SUNDAY"));
			return model;
		}

		private static WorkdayStub LoadWorkday(ITellaLinConnection connection, Guid id)
		{
			DataTable day = Query(connection, "SELECT * FROM TP_WORKDAYMODEL WHERE ID = @p01", id);
			if (day.Rows.Count == 0)
				return null;
			DataRow row = day.Rows[0];
			WorkdayStub workday = new WorkdayStub();
			workday.Id = Value<Guid>(row, "ID");
			workday.IsNew = false;
			workday.HasToWork = Value<bool>(row, "HASTOWORK");
			workday.EstimatedWorkTime = Value<double>(row, "WORKTIME");
			workday.IsTimeFrameDefined = Value<bool>(row, "TIMEFRAME_DEFINED");
			workday.BeginOfWork = Value<DateTime>(row, "BEGINOFWORK");
			workday.EndOfWork = Value<DateTime>(row, "ENDOFWORK");
			workday.IsBreakDefined = Value<bool>(row, "BREAK_DEFINED");
			workday.BeginOfBreak = Value<DateTime>(row, "BEGINOFBREAK");
			workday.EndOfBreak = Value<DateTime>(row, "ENDOFBREAK");
			return workday;
		}
	}
}
