/*
 * Turns a WebException into a TellaLinException, taking its message from a server response header
 * when present.
 */
namespace TellaLin.Interfaces.WebServiceProvider
{
   using System.Net;
   using System.Runtime.Serialization;
   using System.Web;

   using Core;

   [System.Serializable]
   public class TellaLinWebException : TellaLinException
   {
      public TellaLinWebException()
      {}

      /// <summary>
      /// Without a response or with an empty header, falls back to the WebException's message; the
      /// header value is HTML-decoded.
      /// </summary>
      public TellaLinWebException(WebException webException): base(webException.Response == null || string.IsNullOrEmpty(webException.Response.Headers[ERROR_HEADER])?webException.Message:HttpUtility.HtmlDecode(webException.Response.Headers[ERROR_HEADER]), webException)
      {}

      public TellaLinWebException(SerializationInfo info, StreamingContext context): base(info, context)
      {}

      public const string ERROR_HEADER = "ErrMessage";
   }
}
