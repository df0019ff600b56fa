namespace TellaLin.WebServicesClient.Core
{
    using System.Web.Services.Protocols;
    using AopAlliance.Intercept;
    using System.Collections.Generic;
    using System.Threading;
    using System.Web;

    public class RemoteExceptionAdvisor : IMethodInterceptor
    {
        private static readonly Dictionary<string, AutoResetEvent> connectionStates = new Dictionary<string, AutoResetEvent>();

        private AutoResetEvent WaitToConnect(string connectionString)
        {
            AutoResetEvent waitHandle;
            if (!connectionStates.TryGetValue(connectionString, out waitHandle))
            {
                waitHandle = new AutoResetEvent(true);
                connectionStates.Add(connectionString, waitHandle);
            }

            waitHandle.WaitOne();
            return waitHandle;
        }
    }
}
