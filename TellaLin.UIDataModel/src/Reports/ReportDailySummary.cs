/*
 * Extends a monthly report summary with the figures of one day, read live from an
 * IDailyBasedSummary. The month-level data and the three previous-month carry-over values are
 * copied from an existing ReportSummary at construction.
 */
using PrilaVia.Model.PublicHolidays;
using TellaLin.Dao.Users;
using System;

namespace TellaLin.UIDataModel.Reports
{
    public class ReportDailySummary : ReportSummary
    {
        #region members

        private IDailyBasedSummary dailySummary;
        private double currentOvertime;

        #endregion

        /// <summary>
        /// Reuses the source's summary, user, country and district objects, but copies the
        /// previous-month doubles, so later changes to them on the source are not seen here.
        /// </summary>
        public ReportDailySummary(ReportSummary reportSummary, IDailyBasedSummary dailySummary) 
            : base(reportSummary.Summary, reportSummary.User, reportSummary.Country, reportSummary.District)
        {
            this.dailySummary = dailySummary;
            PreviousMonthOvertime = reportSummary.PreviousMonthOvertime;
            PreviousMonthSickAsDays = reportSummary.PreviousMonthSickAsDays;
            PreviousMonthRemainingLeaveAsDays = reportSummary.PreviousMonthRemainingLeaveAsDays;
        }

        public DateTime Date
        {
            get { return dailySummary.Date;}
        }

        /// <summary>
        /// Positive part of the day's overtime: 1.5 gives 1.5, and -2 gives 0.
        /// </summary>
        public double AbsDailyOvertime
        {
            get
            {
               if (DailyOvertime > 0f) 
                   return DailyOvertime;
               return 0.0;
            }
        }
        /// <summary>
        /// Keeps the sign: -2 gives -2, not 2, and any value of zero or more gives 0.
        /// </summary>
        public double AbsDailyMinustime
        {
            get
            {
                if (DailyOvertime < 0f) 
                    return DailyOvertime;
                return 0.0;
            }
        }
        public double DailyEstimatedWorktime
        {
            get { return dailySummary.EstimatedWorktime; }
        }
        public double DailyOvertime
        {
            get { return dailySummary.Overtime;}
        }

        public double DailyWorktime
        {
            get { return dailySummary.Worktime; }
        }

        /// <summary>
        /// Only stored here; nothing in this class computes it, so callers must set it before
        /// reading.
        /// </summary>
        public double CurrentOvertime
        {
            get { return currentOvertime;}
            set { currentOvertime = value;}
        }

        public double DailySick
        {
            get { return dailySummary.Sick;}
        }

        public double DailyTakenOvertime
        {
            get { return dailySummary.TakenOvertime; }
        }

        public double DailyLeave
        {
            get { return dailySummary.Leave;}
        }
    }
}
