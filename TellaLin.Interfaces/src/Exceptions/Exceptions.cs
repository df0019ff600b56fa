using System;
using System.Runtime.Serialization;

using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces {
	/// <summary>
	/// Thrown when no user with the logon name is stored.
	/// </summary>
	[Serializable]
	public class UserNotFoundException : TellaLinException {
		public UserNotFoundException(string logonName)
			: base(string.Format("The user '{0}' is not known in this database.", logonName)) {
		}

		protected UserNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}

	/// <summary>
	/// Thrown when an account that needs a password has none.
	/// </summary>
	[Serializable]
	public class AccountNotSecuredException : TellaLinException {
		public AccountNotSecuredException()
			: base("The account is not secured by a password.") {
		}

		protected AccountNotSecuredException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}

	/// <summary>
	/// Thrown when the database cannot be reached.
	/// </summary>
	[Serializable]
	public class DatabaseNotAvailableException : TellaLinException {
		public DatabaseNotAvailableException()
			: base("The database is not available.") {
		}

		public DatabaseNotAvailableException(string message) : base(message) {
		}

		protected DatabaseNotAvailableException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}

	/// <summary>
	/// Thrown when the user lacks the right an action needs.
	/// </summary>
	[Serializable]
	public class NoSufficientRightsException : TellaLinException {
		/// <summary>What the user wanted to do.</summary>
		public enum WhatDoDo {
			Start,
			Read
		}

		public NoSufficientRightsException(WhatDoDo what, UserRights rights)
			: base(string.Format("To {0} you need the right {1}.", what.ToString().ToLower(), rights)) {
		}

		protected NoSufficientRightsException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}
}

namespace TellaLin.Interfaces.Exceptions {
	/// <summary>
	/// Thrown when an update cannot run because something it needs is missing.
	/// </summary>
	[Serializable]
	public class UpdatePreRequisitesException : TellaLinException {
		public UpdatePreRequisitesException()
			: base("The update cannot run: a script it needs is missing.") {
		}

		protected UpdatePreRequisitesException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}
}

namespace TellaLin.Interfaces.LicensingService {
	/// <summary>
	/// Thrown when the licence has expired.
	/// </summary>
	[Serializable]
	public class LicenseExpiredException : TellaLinException {
		public LicenseExpiredException()
			: base("The licence has expired.") {
		}

		protected LicenseExpiredException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}

	/// <summary>
	/// Thrown when every user licence is given away.
	/// </summary>
	[Serializable]
	public class NoUserLicenseLeftException : TellaLinException {
		public NoUserLicenseLeftException()
			: base("No user licence is left.") {
		}

		protected NoUserLicenseLeftException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}

	/// <summary>
	/// Thrown when a licence code is refused.
	/// </summary>
	[Serializable]
	public class ApplicationLicenseException : TellaLinException {
		public ApplicationLicenseException()
			: base("The licence code is not valid.") {
		}

		protected ApplicationLicenseException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}
}
