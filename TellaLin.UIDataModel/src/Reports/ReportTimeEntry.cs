/*
 * Combines one time entry with its user, project and workday so a report can read all of them from
 * a single object that implements each of their interfaces. The constructor takes the four sources
 * and puts shared default stubs in place of a missing user, project or workday. Nearly every
 * property then reads and writes straight through to one of them. DateTime getters pass their
 * value through Strip to drop the milliseconds, while setters store values unchanged. Two amounts
 * are computed here from entry and project values, entries sort by LogonTime, and the audit
 * members of the interfaces are backed by no source.
 */
using System;
using System.Collections.Generic;
using TellaLin.Dao.Core;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Settings;
using TellaLin.Dao.TimeEntries;
using TellaLin.Dao.Users;

namespace TellaLin.UIDataModel.Reports
{
    /// <summary>
    /// Represents a time entry with additional informations about user and project.
    /// </summary>
    public class ReportTimeEntry : ITimeEntry, IComparable<ITimeEntry>, IUser, IProject, IWorkday
    {
        /// <summary>
        /// The wrapped time entry; unlike the other three sources it gets no default, so it is
        /// stored exactly as passed and every time-entry property reads from it.
        /// </summary>
        private readonly ITimeEntry entry;
        /// <summary>
        /// Either the caller's user or the shared emptyUser stub; since the stub is static, a
        /// setter used on an entry built without a user writes into the one stub shared by all such
        /// entries, and the same holds for project and workday below.
        /// </summary>
        private readonly IUser user;
        private readonly IProject project;
        private readonly IWorkday workday;
        private ViewingSystem viewingSystem;

        /// <summary>
        /// Returns the given value without milliseconds.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private DateTime Strip(DateTime value)
        {
            // Subtracts only the Millisecond component, so 10:15:30.250 becomes 10:15:30.000;
            // ticks finer than one millisecond are kept, and a value with zero milliseconds comes
            // back as it was.
            return value.AddMilliseconds(-value.Millisecond);
        }

        /// <summary>
        /// Object representing an unassigned user (user with default values only).
        /// </summary>
        private static readonly IUser emptyUser = new UserStub();
        /// <summary>
        /// Object representing an unassigned project (project with default values only).
        /// </summary>
        private static readonly IProject emptyProject = new ProjectStub();
        /// <summary>
        /// Object reprensenting an unassigned workday (workday with default values only).
        /// </summary>
        private static readonly IWorkday emptyWorkday = new WorkdayStub();

        /// <summary>
        /// Kept by this object alone and not taken from the project, so it starts empty for every
        /// report entry whatever the project holds.
        /// </summary>
        private List<ITask> taskList = new List<ITask>();

        /// <summary>
        /// Merges the given user, project and time entry.
        /// </summary>
        /// <param name="sourceEntry">Time entry covered for reporting.</param>
        /// <param name="sourceUser">User covered for reporting or default user if set to null.</param>
        /// <param name="sourceProject">Project covered for reporting or default project if set to null.</param>
        /// <param name="sourceWorkday">Workday covered for reporting or default workday if set to null.</param>
        /// <param name="viewingSystemParameter">The used viewing system to display timeentry information.</param>
        public ReportTimeEntry(ITimeEntry sourceEntry, IUser sourceUser, IProject sourceProject, IWorkday sourceWorkday, ViewingSystem viewingSystemParameter)
        {
            // No null check here: a null entry is stored and only surfaces as a
            // NullReferenceException on the first time-entry member access.
            this.entry = sourceEntry;
            this.user = sourceUser ?? emptyUser;
            this.project = sourceProject ?? emptyProject;
            workday = sourceWorkday ?? emptyWorkday;
            ViewingSystem = viewingSystemParameter;
        }

        #region Generated Properties

        /// <summary>
        /// Work time times hourly price: with WorkTime100 at 7.5 and PricePerHour at 80 the result
        /// is 600.
        /// </summary>
        public double NetAmount
        {
            get
            {
                return WorkTime100 * PricePerHour;
            }
        }
        /// <summary>
        /// Adds VAT given as a percentage: with NetAmount at 600 and Vat at 19 the factor is 1 + 19
        /// / 100 = 1.19, giving 714; a Vat of 0 makes it equal to NetAmount.
        /// </summary>
        public double GrossAmount
        {
            get
            {
                return NetAmount * (1 + Vat / 100);
            }
        }

        #endregion Generated Properties

        #region User Properties

        public string LogonName
        {
            get { return user.LogonName; }
            set { user.LogonName = value; }
        }

        public UserRights Rights
        {
            get { return user.Rights; }
            set { user.Rights = value; }
        }

        public OvertimeCutMode DefaultOvertimeCutMode
        {
            get { return user.DefaultOvertimeCutMode; }
            set { user.DefaultOvertimeCutMode = value; }
        }

        public bool DefaultIsOvertimeCut
        {
            get { return user.DefaultIsOvertimeCut; }
            set { user.DefaultIsOvertimeCut = value; }
        }

        public bool DefaultIsOvertimePaid
        {
            get { return user.DefaultIsOvertimePaid; }
            set { user.DefaultIsOvertimePaid = value; }
        }

        /// <summary>
        /// Reads back the user's value without milliseconds but stores the assigned value
        /// untouched, so a value set with milliseconds reads back different; the same holds for
        /// every DateTime property here that calls Strip.
        /// </summary>
        public DateTime DefaultBeginOfWork
        {
            get { return Strip(user.DefaultBeginOfWork); }
            set { user.DefaultBeginOfWork = value; }
        }

        public bool SelfEmployed
        {
            get { return user.SelfEmployed; }
            set { user.SelfEmployed = value; }
        }

        public bool Employed
        {
            get { return user.Employed; }
            set { user.Employed = value; }
        }

        public double PreviousOvertime
        {
            get { return user.PreviousOvertime; }
            set { user.PreviousOvertime = value; }
        }

        public double PreviousSickdays
        {
            get { return user.PreviousSickdays; }
            set { user.PreviousSickdays = value; }
        }

        public string UserName
        {
            get { return user.UserName; }
            set { user.UserName = value; }
        }

        public string SaveAsName
        {
            get { return user.SaveAsName; }
        }

        public double DefaultChargingJourneyTime
        {
            get { return user.DefaultChargingJourneyTime; }
            set { user.DefaultChargingJourneyTime = value; }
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
            get { return user.DefaultAnnualVacation; }
            set { user.DefaultAnnualVacation = value; }
        }

        public double DefaultMaximumOvertime
        {
            get { return user.DefaultMaximumOvertime; }
            set { user.DefaultMaximumOvertime = value; }
        }

        public double DefaultRemainingLeaveAsDays
        {
            get { return user.DefaultRemainingLeaveAsDays; }
            set { user.DefaultRemainingLeaveAsDays = value; }
        }

        public string Md5PassHash
        {
            get { return user.Md5PassHash; }
            set { user.Md5PassHash = value; }
        }

        public List<IWorkModel> WorkModels
        {
            get { return user.WorkModels; }
            set { user.WorkModels = value; }
        }

        public IWorkModel DefaultWorkModel
        {
            get { return user.DefaultWorkModel; }
            set { user.DefaultWorkModel = value; }
        }

        /// <summary>
        /// Forwarded to the user; if that user is a ReportUser, both this and ClientSettings throw
        /// NotImplementedException, since that wrapper does not back them.
        /// </summary>
        public ITpWatcherSettings WatcherSettings
        {
            get { return user.WatcherSettings; }
            set { user.WatcherSettings = value; }
        }

        public ITpClientSettings ClientSettings
        {
            get { return user.ClientSettings; }
            set { user.ClientSettings = value; }
        }

        #endregion User Properties

        #region Project Properties

        public string ProjectName
        {
            get { return project.ProjectName; }
            set { project.ProjectName = value; }
        }

        public bool IsProjectDeleted
        {
            get { return project.IsProjectDeleted; }
            set { project.IsProjectDeleted = value; }
        }

        public bool IsProjectTimeLimited
        {
            get { return project.IsProjectTimeLimited; }
        }

        public DateTime StartDate
        {
            get { return Strip(project.StartDate); }
            set { project.StartDate = value; }
        }

        public DateTime EndDate
        {
            get { return Strip(project.EndDate); }
            set { project.EndDate = value; }
        }

        public List<ITask> TaskList
        {
            get { return taskList; }
            set { taskList = value; }
        }

        public string Currency
        {
            get { return project.Currency; }
            set { project.Currency = value; }
        }

        /// <summary>
        /// PricePerHour and Vat feed NetAmount and GrossAmount; setting them writes into the
        /// project, or into the shared empty stub when no project was given.
        /// </summary>
        public double PricePerHour
        {
            get { return project.PricePerHour; }
            set { project.PricePerHour = value; }
        }

        public double Vat
        {
            get { return project.Vat; }
            set { project.Vat = value; }
        }

        /// <summary>
        /// Grouped with the project members but read from and written to the time entry, not the
        /// project.
        /// </summary>
        public Int64 TextColor
        {
            get { return entry.TextColor; }
            set { entry.TextColor = value; }
        }

        public Int64 BackgroundColor
        {
            get { return entry.BackgroundColor; }
            set { entry.BackgroundColor = value; }
        }

        public string ProjectDescription
        {
            get { return project.ProjectDescription; }
            set { project.ProjectDescription = value; }
        }

        #endregion Project Properties

        #region Time Entry Properties

        /// <summary>
        /// The entry's real identifier; IEntity.Id on this object does not return it.
        /// </summary>
        public Guid TimeEntryId
        {
            get { return entry.TimeEntryId; }
        }

        public Guid UserId
        {
            get { return entry.UserId; }
            set { entry.UserId = value; }
        }

        public DateTime LogonTime
        {
            get { return Strip(entry.LogonTime); }
            set { entry.LogonTime = value; }
        }

        /// <summary>
        /// Forwarded as it comes from the entry, without the stripping applied to LogonTime.
        /// </summary>
        public double LogonTime100
        {
            get { return entry.LogonTime100; }
        }

        public DateTime LogoffTime
        {
            get { return Strip(entry.LogoffTime); }
            set { entry.LogoffTime = value; }
        }

        public double LogoffTime100
        {
            get { return entry.LogoffTime100; }
        }

        public string Description
        {
            get { return entry.Description; }
            set { entry.Description = value; }
        }

        public TimeEntryType Usage
        {
            get { return entry.Usage; }
            set { entry.Usage = value; }
        }


        public bool IsWorkTime
        {
            get { return entry.IsWorkTime; }
        }

        public bool IsTakeOvertime
        {
            get { return entry.IsTakeOvertime; }
        }

        public bool IsBankHoliday
        {
            get { return entry.IsBankHoliday; }
        }

        public bool IsSickness
        {
            get { return entry.IsSickness; }
        }

        public bool IsLeave
        {
            get { return entry.IsLeave; }
        }

        public bool IsDrivingTime
        {
            get { return entry.IsDrivingTime; }
        }

        public double BreakTime100
        {
            get { return entry.BreakTime100; }
            set { entry.BreakTime100 = value; }
        }

        public DateTime BreakTime
        {
            get { return Strip(entry.BreakTime); }
        }

        public DateTime LogonDate
        {
            get { return Strip(entry.LogonDate); }
        }

        public DateTime LogoffDate
        {
            get { return Strip(entry.LogoffDate); }
        }

        public double Duration100
        {
            get { return entry.Duration100; }
        }

        public TimeSpan DurationTimeSpan
        {
            get { return entry.DurationTimeSpan; }
        }

        public double DurationAsDay
        {
            get { return entry.DurationAsDay; }
            set { entry.DurationAsDay = value; }
        }

        /// <summary>
        /// Settable and read by NetAmount, so assigning it changes NetAmount and GrossAmount on
        /// their next read.
        /// </summary>
        public double WorkTime100
        {
            get { return entry.WorkTime100; }
            set { entry.WorkTime100 = value; }
        }

        public double LeaveAsDays
        {
            get { return entry.LeaveAsDays; }
        }

        public double Leave100
        {
            get { return entry.Leave100; }
        }

        public TimeSpan Leave
        {
            get { return entry.Leave; }
        }

        public double SickAsDays
        {
            get { return entry.SickAsDays; }
        }

        public double Sick100
        {
            get { return entry.Sick100; }
        }

        public TimeSpan Sick
        {
            get { return entry.Sick; }
        }

        public double DrivingTimeAsDays
        {
            get { return entry.DrivingTimeAsDays; }
        }

        public double DrivingTime100
        {
            get { return entry.DrivingTime100; }
        }

        public TimeSpan DrivingTime
        {
            get { return entry.DrivingTime; }
        }

        public double TakenOvertimeAsDays
        {
            get { return entry.TakenOvertimeAsDays; }
        }

        public double TakenOvertime100
        {
            get { return entry.TakenOvertime100; }
        }

        public TimeSpan TakenOvertime
        {
            get { return entry.TakenOvertime; }
        }

        public TimeSpan Worktime
        {
            get { return entry.Worktime; }
        }

        /// <summary>
        /// Lays the Worktime span onto today's midnight for display as a clock value: a Worktime of
        /// 7:30 gives today at 07:30. A span of 24 hours or more rolls over into a later date, and
        /// the result depends on the day it is read.
        /// </summary>
        public DateTime WorktimeAsDateTime
        {
            get { return Strip(DateTime.Today.Add(Worktime)); }
        }

        public bool IsPaid
        {
            get { return entry.IsPaid; }
            set { entry.IsPaid = value; }
        }

        public int Days
        {
            get { return entry.Days; }
        }

        public bool IsVirtual
        {
            get { return entry.IsVirtual; }
            set { entry.IsVirtual = value; }
        }

        public Guid ProjectId
        {
            get { return entry.ProjectId; }
            set { entry.ProjectId = value; }
        }

        /// <summary>
        /// Passes the new date together with the current LogonTime, already stripped of
        /// milliseconds, to TimeHelper.MergeDateTime and stores the result through the LogonTime
        /// setter into the entry.
        /// </summary>
        public void SetLogonDate(DateTime logonDate)
        {
            LogonTime = PrilaVia.Utils.TimeHelper.MergeDateTime(logonDate, LogonTime);
        }

        /// <summary>
        /// Same as SetLogonDate, but for LogoffTime.
        /// </summary>
        public void SetLogoffDate(DateTime logoffDate)
        {
            LogoffTime = PrilaVia.Utils.TimeHelper.MergeDateTime(logoffDate, LogoffTime);
        }

        #endregion Time Entry Properties

        #region Workday Properties

        public bool HasToWork
        {
            get { return workday.HasToWork; }
            set { workday.HasToWork = value; }
        }

        public bool IsTimeFrameDefined
        {
            get { return workday.IsTimeFrameDefined; }
            set { workday.IsTimeFrameDefined = value; }
        }

        public DateTime BeginOfWork
        {
            get { return Strip(workday.BeginOfWork); }
            set { workday.BeginOfWork = value; }
        }

        public DateTime EndOfWork
        {
            get { return Strip(workday.EndOfWork); }
            set { workday.EndOfWork = value; }
        }

        public bool IsBreakDefined
        {
            get { return workday.IsBreakDefined; }
            set { workday.IsBreakDefined = value; }
        }

        public DateTime BeginOfBreak
        {
            get { return Strip(workday.BeginOfBreak); }
            set { workday.BeginOfBreak = value; }
        }

        public DateTime EndOfBreak
        {
            get { return Strip(workday.EndOfBreak); }
            set { workday.EndOfBreak = value; }
        }

        public double EstimatedWorkTime
        {
            get { return workday.EstimatedWorkTime; }
            set { workday.EstimatedWorkTime = value; }
        }

        public double EstimatedBreakTime
        {
            get { return workday.EstimatedBreakTime; }
        }

        #endregion  Workday Properties

        #region Unsupported members

        /// <summary>
        /// Reachable only through IEntity; it always reports Guid.Empty and any assignment throws,
        /// so it cannot identify the underlying entry.
        /// </summary>
        Guid IEntity.Id
        {
            get { return Guid.Empty; }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Public unlike the others: always false, so the object never reports itself as new, and
        /// setting it throws NotImplementedException.
        /// </summary>
        public bool IsNew
        {
            get { return false; }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// All four audit members throw NotImplementedException on both get and set, so any code
        /// reading audit data through IAuditEntity fails on these objects.
        /// </summary>
        Guid IAuditEntity.CreatedBy
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        DateTime IAuditEntity.Created
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        Guid IAuditEntity.LastUpdateBy
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        DateTime IAuditEntity.LastUpdate
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        #endregion Unsupported members

        /// <summary>
        /// Holds the value from the constructor and can be replaced later; the property only stores
        /// and returns it.
        /// </summary>
        public ViewingSystem ViewingSystem
        {
            get
            {
                return viewingSystem;
            }
            set
            {
                viewingSystem = value;
            }
        }

        /// <summary>
        /// Orders entries by LogonTime; this side is stripped of milliseconds, while other supplies
        /// its own LogonTime, which is only stripped if it is also a ReportTimeEntry. A null other
        /// throws NullReferenceException, and two entries with equal logon times compare as 0.
        /// </summary>
        public int CompareTo(ITimeEntry other)
        {
            return LogonTime.CompareTo(other.LogonTime);
        }
    }
}
