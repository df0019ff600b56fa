/*
 * Wraps an IUser and passes almost every member, including the identity and audit members,
 * straight through to it, so reads and writes reach the wrapped user. Only WatcherSettings and
 * ClientSettings are not forwarded: reached through IUser, both throw NotImplementedException.
 * Unlike ReportTimeEntry, it puts no default in place of a missing user and leaves
 * DefaultBeginOfWork with its milliseconds.
 */
using System;
using System.Collections.Generic;
using TellaLin.Dao.Settings;
using TellaLin.Dao.Users;

namespace TellaLin.UIDataModel.Reports
{
    public class ReportUser : IUser
    {
        /// <summary>
        /// Set once by the constructor; every forwarded member reads this field, so a null
        /// coveredUser is accepted here and fails with NullReferenceException on the first member
        /// access.
        /// </summary>
        private readonly IUser user;

        public ReportUser(IUser coveredUser)
        {
            user = coveredUser;
        }

        #region IEntity Members

        /// <summary>
        /// Id, IsNew and the audit members are forwarded in both directions, so this wrapper can
        /// stand in where IEntity or IAuditEntity data is read, unlike ReportTimeEntry.
        /// </summary>
        public Guid Id
        {
            get { return user.Id; }
            set { user.Id = value; }
        }

        public bool IsNew
        {
            get { return user.IsNew; }
            set { user.IsNew = value; }
        }

        #endregion

        #region IAuditEntity

        public Guid CreatedBy
        {
            get { return user.CreatedBy; }
            set { user.CreatedBy = value; }
        }

        public DateTime Created
        {
            get { return user.Created; }
            set { user.Created = value; }
        }

        public Guid LastUpdateBy
        {
            get { return user.LastUpdateBy; }
            set { user.LastUpdateBy = value; }
        }

        public DateTime LastUpdate
        {
            get { return user.LastUpdate; }
            set { user.LastUpdate = value; }
        }

        #endregion

        #region IUser

        /// <summary>
        /// UserId and Id are forwarded separately; this wrapper does not tie one to the other.
        /// </summary>
        public Guid UserId
        {
            get { return user.UserId; }
            set { user.UserId = value; }
        }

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
        /// Returned unchanged, milliseconds included, unlike ReportTimeEntry, which strips them
        /// from the same value.
        /// </summary>
        public DateTime DefaultBeginOfWork
        {
            get { return user.DefaultBeginOfWork; }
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

        /// <summary>
        /// Getter only, so the name cannot be set through this wrapper.
        /// </summary>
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
        /// Explicit implementation, so it is hidden on a ReportUser variable and only reachable
        /// through IUser, where both get and set throw NotImplementedException; a ReportTimeEntry
        /// wrapping this object fails the same way when its WatcherSettings is read.
        /// </summary>
        ITpWatcherSettings IUser.WatcherSettings
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Same as WatcherSettings: any access through IUser throws NotImplementedException, and a
        /// ReportTimeEntry wrapping this object forwards into that throw.
        /// </summary>
        ITpClientSettings IUser.ClientSettings
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }        

        #endregion IUser
    }
}
