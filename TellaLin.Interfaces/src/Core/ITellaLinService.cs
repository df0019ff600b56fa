using System;
using System.Runtime.Serialization;
using System.Threading;

namespace TellaLin.Interfaces.Core {
	/// <summary>
	/// Called when a connection fails; returns true when the call shall be tried again.
	/// </summary>
	public delegate bool ConnectionFailed(string connection, Exception exception, AutoResetEvent autoResetEvent);

	/// <summary>
	/// Base of every service.
	/// </summary>
	public interface ITellaLinService {
		/// <summary>Decides what happens when the service's connection fails.</summary>
		ConnectionFailed OnConnectionFailed { get; set; }
	}

	/// <summary>
	/// Base of the exceptions the services throw.
	/// </summary>
	[Serializable]
	public class TellaLinException : Exception {
		public TellaLinException() {
		}

		public TellaLinException(string message) : base(message) {
		}

		public TellaLinException(string message, Exception inner) : base(message, inner) {
		}

		protected TellaLinException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}

	/// <summary>
	/// Thrown for a member that is not available for the given value (a connection type, a state).
	/// </summary>
	[Serializable]
	public class MethodNotAvailableException : TellaLinException {
		public MethodNotAvailableException(string method, string parameterName, object value)
			: base(string.Format("{0} is not available for {1} = {2}.", method, parameterName, value)) {
		}

		protected MethodNotAvailableException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
	}
}
