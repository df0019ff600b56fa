namespace TellaLin.WebServicesClient.Core
{
    using System.Web.Services.Protocols;
    using AopAlliance.Intercept;
    using System.Collections.Generic;
    using System.Threading;
    using System.Web;
    using System.Net;
    using TellaLin.Dao;
    using TellaLin.Interfaces.Core;
    using TellaLin.Interfaces.WebServiceProvider;

    public class RemoteExceptionAdvisor : IMethodInterceptor
    {
        private static readonly Dictionary<string, AutoResetEvent> connectionStates = new Dictionary<string, AutoResetEvent>();

        [System.ThreadStatic]
        private static List<string> turnsHeld;

        /// <summary>
        /// Lets a call on a web connection wait its turn among the calls for that connection (a
        /// call the service makes within its own turn, on the same thread, goes on in it); a
        /// SOAP fault comes back as the exception the server sent; a failed connection is handed,
        /// as a TellaLinWebException with the connection's wait handle, to the service's
        /// ConnectionFailed handler, which decides whether the call is tried again. Calls on
        /// other connections pass straight through.
        /// </summary>
        public object Invoke(IMethodInvocation invocation)
        {
            ITellaLinConnection connection = null;
            foreach (object argument in invocation.Arguments)
                connection = connection ?? argument as ITellaLinConnection;
            if (turnsHeld == null)
                turnsHeld = new List<string>();
            if (connection == null || connection.TpDatabaseType != TpDatabaseType.TPWDB20 || turnsHeld.Contains(connection.ConnectionString))
                return invocation.Proceed();

            while (true)
            {
                AutoResetEvent waitHandle = WaitToConnect(connection.ConnectionString);
                turnsHeld.Add(connection.ConnectionString);
                try
                {
                    return invocation.Proceed();
                }
                catch (SoapException exception)
                {
                    throw SoapHelper.SolveSoapException(exception);
                }
                catch (WebException exception)
                {
                    TellaLinWebException failure = new TellaLinWebException(exception);
                    ConnectionFailed connectionFailed = ((ITellaLinService)invocation.This).OnConnectionFailed;
                    if (connectionFailed == null || !connectionFailed(connection.ConnectionString, failure, waitHandle))
                        throw failure;
                }
                finally
                {
                    turnsHeld.Remove(connection.ConnectionString);
                    waitHandle.Set();
                }
            }
        }

        private AutoResetEvent WaitToConnect(string connectionString)
        {
            AutoResetEvent waitHandle;
            lock (connectionStates)
            {
                if (!connectionStates.TryGetValue(connectionString, out waitHandle))
                {
                    waitHandle = new AutoResetEvent(true);
                    connectionStates.Add(connectionString, waitHandle);
                }
            }

            // Waits outside the lock, so calls on other connections are not held up.
            waitHandle.WaitOne();
            return waitHandle;
        }
    }
}
