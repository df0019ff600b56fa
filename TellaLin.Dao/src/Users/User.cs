using System;
using System.Collections.Generic;
using TellaLin.Dao.Core;
using TellaLin.Dao.Settings;

namespace TellaLin.Dao.Users
{
	/// <summary>
	/// The rights of a user: levels that can be combined, each higher level including the lower
	/// ones (see TellaLinPrincipal.IsInRole).
	/// </summary>
	[Flags]
	public enum UserRights
	{
		/// <summary>No right at all.</summary>
		None = 0,
		/// <summary>May look at the data.</summary>
		View = 1,
		/// <summary>May log and change time entries.</summary>
		TimeAdmin = 2,
		/// <summary>May administer the database.</summary>
		Administrator = 4,
		/// <summary>Same right as <see cref="Administrator"/>.</summary>
		Admin = Administrator,
		/// <summary>May administer the database on the network.</summary>
		NetworkAdministrator = 8
	}

	/// <summary>
	/// How overtime above the maximum is cut.
	/// </summary>
	public enum OvertimeCutMode
	{
		/// <summary>Overtime is cut at the end of the month.</summary>
		Monthly = 0,
		/// <summary>Overtime is cut at the end of the year.</summary>
		Yearly = 1
	}

	/// <summary>
	/// What is deleted with a user.
	/// </summary>
	public enum DeleteMode
	{
		/// <summary>The user only.</summary>
		UserOnly = 0,
		/// <summary>The user with all entries.</summary>
		UserAndEntries = 1
	}

	/// <summary>
	/// A user and the defaults of his work.
	/// </summary>
	public interface IUser : IAuditEntity
	{
		Guid UserId { get; set; }
		string LogonName { get; set; }
		UserRights Rights { get; set; }
		OvertimeCutMode DefaultOvertimeCutMode { get; set; }
		bool DefaultIsOvertimeCut { get; set; }
		bool DefaultIsOvertimePaid { get; set; }
		DateTime DefaultBeginOfWork { get; set; }
		bool SelfEmployed { get; set; }
		bool Employed { get; set; }
		double PreviousOvertime { get; set; }
		double PreviousSickdays { get; set; }
		string UserName { get; set; }
		string SaveAsName { get; }
		double DefaultChargingJourneyTime { get; set; }
		Guid DefaultDistrictId { get; set; }
		Guid DefaultCountryId { get; set; }
		int DefaultAnnualVacation { get; set; }
		double DefaultMaximumOvertime { get; set; }
		double DefaultRemainingLeaveAsDays { get; set; }
		string Md5PassHash { get; set; }
		List<IWorkModel> WorkModels { get; set; }
		IWorkModel DefaultWorkModel { get; set; }
		ITpWatcherSettings WatcherSettings { get; set; }
		ITpClientSettings ClientSettings { get; set; }
	}

	/// <summary>
	/// A user as the services hand it on.
	/// </summary>
	[Serializable]
	public class UserStub : EntityStub, IUser
	{
		private List<IWorkModel> workModels = new List<IWorkModel>();
		private IWorkModel defaultWorkModel;
		private ITpWatcherSettings watcherSettings;
		private ITpClientSettings clientSettings;

		/// <summary>The user's id, the same as <see cref="EntityStub.Id"/>.</summary>
		public Guid UserId
		{
			get { return this.Id; }
			set { this.Id = value; }
		}
		/// <summary>The name the user logs on to the operating system with.</summary>
		public string LogonName { get; set; }
		/// <summary>The user's rights.</summary>
		public UserRights Rights { get; set; }
		public OvertimeCutMode DefaultOvertimeCutMode { get; set; }
		public bool DefaultIsOvertimeCut { get; set; }
		public bool DefaultIsOvertimePaid { get; set; }
		public DateTime DefaultBeginOfWork { get; set; }
		public bool SelfEmployed { get; set; }
		public bool Employed { get; set; }
		public double PreviousOvertime { get; set; }
		public double PreviousSickdays { get; set; }
		/// <summary>The user's full name.</summary>
		public string UserName { get; set; }
		/// <summary>The name to save the user's files under: the full name, else the logon name.</summary>
		public string SaveAsName
		{
			get { return string.IsNullOrEmpty(this.UserName) ? this.LogonName : this.UserName; }
		}
		public double DefaultChargingJourneyTime { get; set; }
		public Guid DefaultDistrictId { get; set; }
		public Guid DefaultCountryId { get; set; }
		public int DefaultAnnualVacation { get; set; }
		public double DefaultMaximumOvertime { get; set; }
		public double DefaultRemainingLeaveAsDays { get; set; }
		/// <summary>The MD5 hash of the user's password, empty when none is set.</summary>
		public string Md5PassHash { get; set; }

		List<IWorkModel> IUser.WorkModels
		{
			get { return this.workModels; }
			set { this.workModels = value; }
		}
		IWorkModel IUser.DefaultWorkModel
		{
			get { return this.defaultWorkModel; }
			set { this.defaultWorkModel = value; }
		}

		/// <summary>The user's work models as they cross the web: the list of IUser.WorkModels.</summary>
		public WorkModelStub[] WorkModelList
		{
			get { return this.workModels == null ? null : this.workModels.ConvertAll(delegate(IWorkModel model) { return (WorkModelStub)model; }).ToArray(); }
			set { this.workModels = value == null ? new List<IWorkModel>() : new List<IWorkModel>(value); }
		}
		/// <summary>The user's default work model as it crosses the web: IUser.DefaultWorkModel.</summary>
		public WorkModelStub DefaultWorkModelStub
		{
			get { return (WorkModelStub)this.defaultWorkModel; }
			set { this.defaultWorkModel = value; }
		}
		ITpWatcherSettings IUser.WatcherSettings
		{
			get { return this.watcherSettings; }
			set { this.watcherSettings = value; }
		}
		ITpClientSettings IUser.ClientSettings
		{
			get { return this.clientSettings; }
			set { this.clientSettings = value; }
		}
	}

	/// <summary>
	/// What users are searched by.
	/// </summary>
	public interface IUserSearch
	{
		/// <summary>The logon name searched for; null for every user.</summary>
		string LogonName { get; set; }
	}

	/// <summary>
	/// What users are searched by, as the services hand it on.
	/// </summary>
	[Serializable]
	public class UserSearchStub : EntityStub, IUserSearch
	{
		/// <summary>The logon name searched for; null for every user.</summary>
		public string LogonName { get; set; }
	}

	/// <summary>
	/// A user's logon as listed for the authorized users.
	/// </summary>
	public interface IUserLogonView
	{
	}

	/// <summary>
	/// A user's logon, as the services hand it on.
	/// </summary>
	[Serializable]
	public class UserLogonViewStub : EntityStub, IUserLogonView
	{
	}
}
