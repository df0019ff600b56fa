/*
 * Combines a monthly ISummary and an IUser into one object that implements both interfaces, so a
 * report can bind to summary figures and user details together. Most members forward straight to
 * one of the two wrapped objects, and their setters write through to it. Country and district
 * names, and three previous-month values, are held here instead. A missing user is replaced by a
 * shared stub at construction, so user members never see a null user. ReportDailySummary builds on
 * this class by passing these wrapped objects into its own base call.
 */
using System;
using PrilaVia.Model.PublicHolidays;
using TellaLin.Dao.Users;

namespace TellaLin.UIDataModel.Reports
{
    public class ReportSummary : ISummary, IUser
    {
        #region members

        /// <summary>
        /// The month summary behind every ISummary member and the identity and audit members; it is
        /// never null-checked, so a null summary fails on first use.
        /// </summary>
        private readonly ISummary summary;
        /// <summary>
        /// Never null after construction: it holds either the caller's user or the shared
        /// EmptyUser.
        /// </summary>
        private readonly IUser user;
        /// <summary>
        /// Country and district are kept only to hand back through Country and District; their
        /// names are copied once into countryName and districtName.
        /// </summary>
        private readonly ICountry country;
        private readonly IDistrict district;
        private string countryName;
        /// <summary>
        /// Set in the constructor through the public setters, so they start as the object names or
        /// as empty strings.
        /// </summary>
        private string districtName;
        private double previousMonthOvertime;
        private double previousMonthSickAsDays;
        private double previousMonthRemainingLeaveAsDays;
        /// <summary>
        /// One stub shared by all instances that lack a user, so setters on a user-less summary
        /// write into that shared stub and are visible to every other such summary.
        /// </summary>
        private static readonly IUser EmptyUser;

        #endregion
        #region Construction

        /// <summary>
        /// Creates the stub once, before the first ReportSummary is constructed.
        /// </summary>
        static ReportSummary()
        {
            EmptyUser = new UserStub();
        }

        /// <summary>
        /// The summary, country and district may come from different sources; no check ties the
        /// summary's CountryId or DistrictId to the objects passed in.
        /// </summary>
        public ReportSummary(ISummary sourceSummary, IUser sourceUser, ICountry country, IDistrict district)
        {
            summary = sourceSummary;
            // A null user is replaced rather than stored, so IUser members here return the stub's
            // values instead of throwing.
            if (sourceUser == null)
                user = EmptyUser;
            else
                user = sourceUser;
            this.country = country;
            this.district = district;

            // Names are taken once, so later renames of the country or district objects do not
            // update CountryName or DistrictName, and a missing country or district gives an empty
            // name.
            CountryName = country != null ? country.Name : string.Empty;
            DistrictName = district != null ? district.Name : string.Empty;
        }

        #endregion

        #region copy interface members from generated classes

        #region IEntity Member

        /// <summary>
        /// Identity and audit values come from the summary, not from the user.
        /// </summary>
        public Guid Id 
        { 
            get { return summary.Id;} 
            set { summary.Id = value;}
        }

        public bool IsNew
        {
            get { return summary.IsNew; }
            set { summary.IsNew = value; }
        }

        #endregion

        #region IAuditEntity

        public Guid CreatedBy
        {
            get { return summary.CreatedBy;} 
            set { summary.CreatedBy = value; }
        }

        public DateTime Created
        {
            get { return summary.Created;}
            set{ summary.Created = value; }
        }

        public Guid LastUpdateBy
        {
            get { return summary.LastUpdateBy;}
            set { summary.LastUpdateBy = value; }
        }

        public DateTime LastUpdate
        {
            get { return summary.LastUpdate;}
            set { summary.LastUpdate = value; }
        }
     
        #endregion

        #region IUserSummary Member

        /// <summary>
        /// This is the summary's user reference; the explicit IUser.UserId below forwards to this
        /// same value, so both interfaces report the summary's UserId.
        /// </summary>
        public Guid UserId
        {
            get { return summary.UserId; }
            set { summary.UserId = value; }
        }

        #endregion

        #region IUser Member

        /// <summary>
        /// IUser members from here on forward to the wrapped user (or the shared stub), not to the
        /// summary.
        /// </summary>
        public string LogonName
        {
            get { return user.LogonName; }
            set { user.LogonName = value; }
        }

        public UserRights Rights
        {
            get { return user.Rights;}
            set { user.Rights = value;}
        }

        public bool DefaultIsOvertimeCut
        {
            get { return user.DefaultIsOvertimeCut;}
            set { user.DefaultIsOvertimeCut = value;}
        }

        public bool DefaultIsOvertimePaid
        {
            get { return user.DefaultIsOvertimePaid;}
            set { user.DefaultIsOvertimePaid = value;}
        }

        public DateTime DefaultBeginOfWork
        {
            get { return user.DefaultBeginOfWork;}
            set { user.DefaultBeginOfWork = value;}
        }

        public bool SelfEmployed
        {
            get { return user.SelfEmployed;}
            set { user.SelfEmployed = value;}
        }

        public bool Employed
        {
            get { return user.Employed;}
            set { user.Employed = value;}
        }

        /// <summary>
        /// PreviousOvertime and PreviousSickdays belong to the user and are separate from the
        /// PreviousMonth values held in this class.
        /// </summary>
        public double PreviousOvertime
        {
            get { return user.PreviousOvertime;}
            set { user.PreviousOvertime = value;}
        }

        public double PreviousSickdays
        {
            get { return user.PreviousSickdays; }
            set { user.PreviousSickdays = value; }
        }

        public string UserName
        {
            get { return user.UserName;}
            set { user.UserName = value;}
        }

        /// <summary>
        /// Getter only; the value is whatever the wrapped user provides.
        /// </summary>
        public string SaveAsName
        {
            get { return user.SaveAsName; }
        }

        public double DefaultChargingJourneyTime
        {
            get { return user.DefaultChargingJourneyTime;}
            set { user.DefaultChargingJourneyTime = value;}
        }

        public Guid DefaultDistrictId
        {
            get { return user.DefaultDistrictId; }
            set { user.DefaultDistrictId = value; }
        }

        public Guid DefaultCountryId
        {
            get { return user.DefaultCountryId; }
            set { user.DefaultCountryId = value; }
        }

        public int DefaultAnnualVacation
        {
            get { return user.DefaultAnnualVacation;}
            set { user.DefaultAnnualVacation = value;}
        }

        public double DefaultMaximumOvertime
        {
            get { return user.DefaultMaximumOvertime;}
            set { user.DefaultMaximumOvertime = value;}
        }

        public double DefaultRemainingLeaveAsDays
        {
            get { return user.DefaultRemainingLeaveAsDays;}
            set { user.DefaultRemainingLeaveAsDays = value;}
        }

        public string Md5PassHash
        {
            get { return user.Md5PassHash;}
            set { user.Md5PassHash = value;}
        }

        /// <summary>
        /// Collection and settings members are implemented explicitly, so they are reachable only
        /// through an IUser reference, and the lists returned are the user's own.
        /// </summary>
        System.Collections.Generic.List<IWorkModel> IUser.WorkModels
        {
            get { return user.WorkModels;}
            set { user.WorkModels = value;}
        }

        IWorkModel IUser.DefaultWorkModel
        {
            get { return user.DefaultWorkModel;}
            set { user.DefaultWorkModel = value;}
        }

        TellaLin.Dao.Settings.ITpWatcherSettings IUser.WatcherSettings
        {
            get { return user.WatcherSettings; }
            set { user.WatcherSettings = value; }
        }

        TellaLin.Dao.Settings.ITpClientSettings IUser.ClientSettings
        {
            get { return user.ClientSettings; }
            set { user.ClientSettings = value;}
        }

        #endregion

        #region ISummary Member

        /// <summary>
        /// ISummary members from here on forward to the wrapped month summary.
        /// </summary>
        public int Month
        {
            get { return summary.Month; }
            set { summary.Month = value; }
        }

        public int Year
        {
            get { return summary.Year; }
            set { summary.Year = value; }
        }

        public double EstimatedWorktime
        {
            get { return summary.EstimatedWorktime; }
            set { summary.EstimatedWorktime = value; }
        }

        public double Overtime
        {
            get { return summary.Overtime; }
            set { summary.Overtime = value; }
        }

        public double Breaktime
        {
            get { return summary.Breaktime; }
            set { summary.Breaktime = value; }
        }

        public double Drivetime
        {
            get { return summary.Drivetime; }
            set { summary.Drivetime = value; }
        }

        public double Sparetime
        {
            get { return summary.Sparetime; }
            set { summary.Sparetime = value; }
        }

        public double Worktime
        {
            get { return summary.Worktime; }
            set { summary.Worktime = value; }
        }

        public double TakenOvertime
        {
            get { return summary.TakenOvertime; }
            set { summary.TakenOvertime = value; }
        }

        public double Leave
        {
            get { return summary.Leave; }
            set { summary.Leave = value; }
        }

        public double LeaveAsDays
        {
            get { return summary.LeaveAsDays; }
            set { summary.LeaveAsDays = value; }
        }

        public double Sick
        {
            get { return summary.Sick; }
            set { summary.Sick = value; }
        }

        public double SickAsDays
        {
            get { return summary.SickAsDays; }
            set { summary.SickAsDays = value; }
        }


        public double SickAsDaysInYear
        {
            get { return summary.SickAsDaysInYear; }
            set { summary.SickAsDaysInYear = value; }
        }

        public double TotalOvertime
        {
            get { return summary.TotalOvertime; }
            set { summary.TotalOvertime = value; }
        }
        
        public bool Locked
        {
            get { return summary.Locked;} 
            set { summary.Locked = value; }
        }

        /// <summary>
        /// The until-date figures are explicit ISummary members and are therefore hidden from
        /// callers holding a ReportSummary reference.
        /// </summary>
        double ISummary.WorktimeUntilDate
        {
            get { return summary.WorktimeUntilDate; }
            set { summary.WorktimeUntilDate = value; }
        }

        double ISummary.OvertimeUntilDate
        {
            get { return summary.OvertimeUntilDate; }
            set { summary.OvertimeUntilDate = value; }
        }

        double ISummary.EstimatedWorktimeUntilDate
        {
            get { return summary.EstimatedWorktimeUntilDate; }
            set { summary.EstimatedWorktimeUntilDate = value; }
        }

        double ISummary.TotalOvertimeUntilDate // during month
        {
            get { return summary.TotalOvertimeUntilDate; }
            set { summary.TotalOvertimeUntilDate = value; }
        }

        /// <summary>
        /// ReportDailySummary declares its own Date, so which value is read depends on the static
        /// type of the reference.
        /// </summary>
        public DateTime Date
        {
            get { return summary.Date; }
        }

        public OvertimeCutMode OvertimeCutMode
        {
            get { return summary.OvertimeCutMode;}
            set { summary.OvertimeCutMode = value;}
        }

        /// <summary>
        /// Unlike the neighbouring overtime-cut members, this default comes from the user, not the
        /// summary.
        /// </summary>
        public OvertimeCutMode DefaultOvertimeCutMode
        {
            get { return user.DefaultOvertimeCutMode;} 
            set { user.DefaultOvertimeCutMode = value;}
        }

        public bool IsOvertimePaid
        {
            get { return summary.IsOvertimePaid;}
            set { summary.IsOvertimePaid = value;}
        }

        public bool IsOvertimeCut
        {
            get { return summary.IsOvertimeCut;}
            set { summary.IsOvertimeCut = value;}
        }

        public double PaidOvertime
        {
            get { return summary.PaidOvertime;}
            set { summary.PaidOvertime = value;}
        }

        public double RemainingLeaveAsDaysInYear
        {
            get { return summary.RemainingLeaveAsDaysInYear;}
            set { summary.RemainingLeaveAsDaysInYear = value;}
        }

        public double LeaveAsDaysInYear
        {
            get { return summary.LeaveAsDaysInYear;}
            set { summary.LeaveAsDaysInYear = value;}
        }

        public double ChargingJourneyTime
        {
            get { return summary.ChargingJourneyTime;}
            set { summary.ChargingJourneyTime = value;}
        }

        public Guid DistrictId
        {
            get { return summary.DistrictId; }
            set { summary.DistrictId = value; }
        }

        public Guid CountryId
        {
            get { return summary.CountryId; }
            set { summary.CountryId = value; }
        }

        public int AnnualVacation
        {
            get { return summary.AnnualVacation;}
            set { summary.AnnualVacation = value;}
        }

        public double MaximumOvertime
        {
            get { return summary.MaximumOvertime;}
            set { summary.MaximumOvertime = value;}
        }

        public double RemainingLeaveAsDays
        {
            get { return summary.RemainingLeaveAsDays; }
            set { summary.RemainingLeaveAsDays = value; }
        }

        bool? ISummary.OrgLocked
        {
            get {return summary.OrgLocked;}
            set {summary.OrgLocked = value;}
        }

        /// <summary>
        /// Read-only here; the value is whatever the wrapped summary reports.
        /// </summary>
        bool ISummary.LockingChanged
        {
            get { return summary.LockingChanged; } 
        }

        /// <summary>
        /// Forwards to the summary, which owns the locking-change state; this class keeps no copy
        /// of it.
        /// </summary>
        public void ResetLockingChange()
        {
            summary.ResetLockingChange();
        }

        #endregion

        /// <summary>
        /// Maps to the summary's UserId, not the wrapped user's, so setting it through an IUser
        /// reference changes the summary.
        /// </summary>
        Guid IUser.UserId 
        { 
            get { return UserId; } 
            set { UserId = value; } 
        }
        #endregion

        #region custom members
        /// <summary>
        /// Settable, so a report can override the name taken from the country at construction
        /// without touching the country object.
        /// </summary>
        public string CountryName
        {
            get { return countryName; }
            set { countryName = value; }
        }

        public string DistrictName
        {
            get { return districtName;}
            set { districtName = value;}
        }

        /// <summary>
        /// The three previous-month values are not filled by the constructor and stay 0 until a
        /// caller sets them; ReportDailySummary copies them from its source.
        /// </summary>
        public double PreviousMonthOvertime
        {
            get { return previousMonthOvertime; }
            set { previousMonthOvertime = value; }
        }

        public double PreviousMonthSickAsDays
        {
            get { return previousMonthSickAsDays; }
            set { previousMonthSickAsDays = value; }
        }

        public double PreviousMonthRemainingLeaveAsDays
        {
            get { return previousMonthRemainingLeaveAsDays; }
            set { previousMonthRemainingLeaveAsDays = value; }
        }

        /// <summary>
        /// The raw wrapped objects, which ReportDailySummary passes to the base constructor to
        /// build a daily view over the same data.
        /// </summary>
        public ISummary Summary
        {
            get { return summary; }
        }

        /// <summary>
        /// Returns the stub, never null, when no user was given, so comparing User to null does not
        /// detect a missing user.
        /// </summary>
        public IUser User
        {
            get { return user; }
        }

        /// <summary>
        /// Unlike User, these may be null, since the constructor stores country and district as
        /// given.
        /// </summary>
        public ICountry Country
        {
            get { return country;}
        }

        public IDistrict District 
        { 
            get { return district;}
        }
        #endregion
    }
}
