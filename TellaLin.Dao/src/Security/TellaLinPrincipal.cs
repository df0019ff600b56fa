using System;
using System.Security.Principal;
using TellaLin.Dao.Users;

namespace TellaLin.Dao.Security
{
	/// <summary>
	/// The identity of a TellaLin user: the user whose point of view the program takes.
	/// </summary>
	[Serializable]
	public class TellaLinIdentity : IIdentity
	{
		private readonly Guid userId;
		private readonly string name;

		/// <summary>Creates the identity of the given user.</summary>
		public TellaLinIdentity(IUser user)
		{
			this.userId = user.Id;
			this.name = user.LogonName;
		}

		/// <summary>The user's id.</summary>
		public Guid UserId
		{
			get { return this.userId; }
		}

		#region IIdentity Members

		/// <summary>The user's logon name.</summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>"TellaLin".</summary>
		public string AuthenticationType
		{
			get { return "TellaLin"; }
		}

		/// <summary>True for a user with a logon name.</summary>
		public bool IsAuthenticated
		{
			get { return !string.IsNullOrEmpty(this.name); }
		}

		#endregion
	}

	/// <summary>
	/// The principal of the logged on user. Its rights are levels: it is in a role when its
	/// rights reach at least that level.
	/// </summary>
	[Serializable]
	public class TellaLinPrincipal : IPrincipal
	{
		private IUser logonUser;
		private IIdentity identity;
		private UserRights rights;

		/// <summary>Creates the principal of the logged on user with the given identity.</summary>
		public TellaLinPrincipal(IUser logonUser, TellaLinIdentity identity)
		{
			this.LogonUser = logonUser;
			this.identity = identity;
		}

		/// <summary>The id of the logged on user.</summary>
		public Guid LogonUserId
		{
			get { return this.logonUser.Id; }
		}

		/// <summary>The logged on user; setting it takes over the user's rights.</summary>
		public IUser LogonUser
		{
			get { return this.logonUser; }
			set
			{
				this.logonUser = value;
				this.rights = value.Rights;
			}
		}

		/// <summary>The identity whose point of view the program takes.</summary>
		public IIdentity Identity
		{
			get { return this.identity; }
			set { this.identity = value; }
		}

		/// <summary>True when the principal holds at least the right of that name (a UserRights name).</summary>
		public bool IsInRole(string role)
		{
			UserRights right;
			try
			{
				right = (UserRights)Enum.Parse(typeof(UserRights), role, true);
			}
			catch (ArgumentException)
			{
				return false;
			}
			return this.IsInRole(right);
		}

		/// <summary>True when the principal holds at least the given right.</summary>
		public bool IsInRole(UserRights rights)
		{
			return (int)this.rights >= (int)rights;
		}

		/// <summary>Lowers the principal's rights to the given ones, where they are higher.</summary>
		public void DowngradePrincipal(UserRights rights)
		{
			if ((int)this.rights > (int)rights)
				this.rights = rights;
		}
	}
}
