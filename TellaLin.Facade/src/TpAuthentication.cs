using System.Web.Services.Protocols;

namespace TellaLin.Facade
{
	/// <summary>
	/// The SOAP header that authenticates every call to the web server.
	/// </summary>
	public class TpAuthentication : SoapHeader
	{
		/// <summary>The database alias.</summary>
		public string WebId;
		/// <summary>The MD5 hash of the alias's password.</summary>
		public string WebPwdMd5;
		/// <summary>The user name.</summary>
		public string TpUser;
		/// <summary>The MD5 hash of the user's password.</summary>
		public string TpPwdMd5;
		/// <summary>The culture of the caller's texts.</summary>
		public string Culture;
	}
}
