/*
 * Supplies the shared parts of the Switch classes: the wrapped local service, a per-instance cache
 * of SOAP proxies and the test that sends TPWDB20 connections to the web service. A proxy is built
 * on first use for each combination of connection credentials and UI culture, given an
 * authentication header, then reused. Setting OnConnectionFailed passes the handler to the local
 * service as well.
 */
namespace TellaLin.WebServicesClient
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using PrilaVia.Utils;
    using TellaLin.Dao;
    using TellaLin.Dao.Core;
    using TellaLin.Facade;
    using TellaLin.Interfaces.Core;
    using AraCrypt;
    using System.Reflection;
    using System.IO;
    using System;
    using System.Threading;

    public class RemoteServiceBase<WebServiceTemplate, ServiceInterface>
      where WebServiceTemplate : class
      where ServiceInterface : ITellaLinService
    {
        private readonly ServiceInterface service;
        private readonly Cache cache;

        private ConnectionFailed connectionFailed;

        public RemoteServiceBase(ServiceInterface impl)
        {
            service = impl;
            // Each Switch instance gets its own cache, so proxies are not shared between
            // instances.
            cache = new Cache(GetType());
        }

        public ServiceInterface Service
        {
            get
            {
                return service;
            }
        }

        public ConnectionFailed OnConnectionFailed
        {
            get
            {
                return connectionFailed;
            }
            set
            {
                connectionFailed = value;
                // The handler is forwarded to the wrapped service too, so both paths report
                // connection failures to the same handler.
                service.OnConnectionFailed = value;
            }
        }

        protected WebServiceTemplate WebService(ITellaLinConnection connection)
        {
            // Every value that ends up in the URL or the header is part of the key; for example,
            // the same connection used under UI cultures de-DE and en-US gets two proxies.
            string key = connection.Url + "," + connection.ExtendWebServiceUrl + "," + connection.DbAlias + "," + connection.Password + "," + connection.UserName + "," + connection.UserPassword + "," + Thread.CurrentThread.CurrentUICulture.Name;
            WebServiceTemplate result = cache.Get(key) as WebServiceTemplate;
            if (result == null)
            {
                // WebServiceTemplate needs a public parameterless constructor and must derive from
                // SoapHttpClientProtocol, or creation or the cast throws.
                var webService = (SoapHttpClientProtocol)Activator.CreateInstance(typeof(WebServiceTemplate));
                // The endpoint is named after the proxy class; a proxy class called
                // ConfigurationProvider gets ConfigurationProvider.asmx under the qualified URL.
                webService.Url = Path.Combine(connection.QualifiedUrl, webService.GetType().Name + ".asmx");

                // GetField finds only a public field of this name; without one it returns null and
                // SetValue below throws.
                var authenticationHeaderField = typeof(WebServiceTemplate).GetField("TpAuthenticationValue");
                var header = new TpAuthentication
                {
                    WebId = connection.DbAlias,
                    WebPwdMd5 = Md5Crypt.ComputeHash(connection.Password),
                    TpUser = connection.UserName,
                    TpPwdMd5 = Md5Crypt.ComputeHash(connection.UserPassword),
                    Culture = Thread.CurrentThread.CurrentUICulture.Name
                };
                authenticationHeaderField.SetValue(webService, header);

                result = webService as WebServiceTemplate;
                // With no expiration set, a cached proxy is reused for every later call whose key
                // matches.
                cache.Insert(key, result, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration);
            }

            return result;
        }

        public bool UseWebService(ITellaLinConnection connection)
        {
            return connection.TpDatabaseType == TpDatabaseType.TPWDB20;
        }

        public ConnectionType GetConnectionType(ITellaLinConnection connection)
        {
            return connection.TpDatabaseType == TpDatabaseType.TPWDB20 ? ConnectionType.WebService : ConnectionType.Local;
        }
    }
}
