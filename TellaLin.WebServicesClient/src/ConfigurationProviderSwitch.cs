/*
 * Serves IConfigurationProvider calls by checking each connection. TPWDB20 connections go to the
 * cached SOAP proxy from RemoteServiceBase.WebService, whose methods take no connection. All other
 * connections go to the local provider passed to the constructor. Before a save reaches the proxy,
 * the settings are cloned into their concrete stub type, and watcher settings loaded from the
 * server have a SpecialDays tool tip replaced by NonBooked. Defaults always come from the local
 * provider.
 */
namespace TellaLin.WebServicesClient
{
    using System;
    using PrilaVia.Utils;
    using TellaLin.Dao;
    using TellaLin.Dao.Settings;
    using TellaLin.Interfaces.ConfigurationProvider;
    using TellaLin.WebServicesClient.Generic;

    public class ConfigurationProviderSwitch : RemoteServiceBase<ConfigurationProvider, IConfigurationProvider>, IConfigurationProvider
    {
        public ConfigurationProviderSwitch(IConfigurationProvider impl)
            : base(impl)
        {
        }

        public ITpClientSettings LoadTpClientSettings(ITellaLinConnection connection, Guid userId)
        {
            // The proxy is already bound to this connection's URL and credentials, so only userId
            // is passed on.
            return UseWebService(connection)
                     ? WebService(connection).LoadTpClientSettings(userId)
                     : Service.LoadTpClientSettings(connection, userId);
        }

        public ITpClientSettings SaveTpClientSettings(ITellaLinConnection connection, Guid userId, ITpClientSettings settings)
        {
            if (UseWebService(connection))
            {
                // The proxy gets a TpClientSettingsStub copy, whatever class the caller's object
                // is; use the returned settings, since on this path the passed object is not
                // marked as stored as it is locally.
                var tmp = ObjectHelper.Clone<TpClientSettingsStub, ITpClientSettings>(settings);
                return WebService(connection).SaveTpClientSettings(userId, tmp);
            }

            return Service.SaveTpClientSettings(connection, userId, settings);
        }

        public ITpWatcherSettings LoadTpWatcherSettings(ITellaLinConnection connection, Guid userId)
        {
            if (UseWebService(connection))
            {
                var settings = WebService(connection).LoadTpWatcherSettings(userId);
                // Watcher settings loaded from the server never reach the caller with SpecialDays,
                // while settings loaded locally keep the stored value.
                if (settings.ToolTip == TpToolTip.SpecialDays)
                {
                    settings.ToolTip = TpToolTip.NonBooked;
                }
                return settings;
            }

            return Service.LoadTpWatcherSettings(connection, userId);
        }

        public ITpWatcherSettings SaveTpWatcherSettings(ITellaLinConnection connection, Guid userId, ITpWatcherSettings settings)
        {
            if (UseWebService(connection))
            {
                var tmp = ObjectHelper.Clone<TpWatcherSettingsStub, ITpWatcherSettings>(settings);
                return WebService(connection).SaveTpWatcherSettings(userId, tmp);
            }

            return Service.SaveTpWatcherSettings(connection, userId, settings);
        }

        public ITpProfileSettings LoadTpProfileSettings(ITellaLinConnection connection)
        {
            // On a local connection this reaches ConfigurationProvider, which throws
            // MethodNotAvailableException, so profile settings load only over the web service.
            return UseWebService(connection)
                     ? WebService(connection).LoadTpProfileSettings()
                     : Service.LoadTpProfileSettings(connection);
        }

        public ITpProfileSettings SaveTpProfileSettings(ITellaLinConnection connection, ITpProfileSettings settings)
        {
            if (UseWebService(connection))
            {
                // As with the other saves, a TpProfileSettingsStub copy is sent and the server's
                // reply is returned.
                var tmp = ObjectHelper.Clone<TpProfileSettingsStub, ITpProfileSettings>(settings);
                return WebService(connection).SaveTpProfileSettings(tmp);
            }

            return Service.SaveTpProfileSettings(connection, settings);
        }

        public ITpProjectSettings LoadTpProjectSettings(ITellaLinConnection connection)
        {
            return UseWebService(connection)
                     ? WebService(connection).LoadTpProjectSettings()
                     : Service.LoadTpProjectSettings(connection);
        }

        public ITpProjectSettings SaveTpProjectSettings(ITellaLinConnection connection, ITpProjectSettings settings)
        {
            if (UseWebService(connection))
            {
                // The clone also supplies the Id that the local save reads through IEntity; here
                // the server's reply is returned instead.
                var tmp = ObjectHelper.Clone<TpProjectSettingsStub, ITpProjectSettings>(settings);
                return WebService(connection).SaveTpProjectSettings(tmp);
            }

            return Service.SaveTpProjectSettings(connection, settings);
        }

        public bool IsTipAllowedToShow(ITellaLinConnection connection, Guid userId, string tipName)
        {
            return UseWebService(connection)
                     ? WebService(connection).IsTipAllowedToShow(userId, tipName)
                     : Service.IsTipAllowedToShow(connection, userId, tipName);
        }

        public void HideTip(ITellaLinConnection connection, Guid userId, string tipName)
        {
            if (UseWebService(connection))
            {
                WebService(connection).HideTip(userId, tipName);
            }
            else
            {
                Service.HideTip(connection, userId, tipName);
            }
        }

        public ITpWatcherSettings DefaultTpWatcherSettings()
        {
            // There is no connection to route by, so defaults come from the local provider on
            // every connection type.
            return Service.DefaultTpWatcherSettings();
        }

        public ITpClientSettings DefaultTpClientSettings()
        {
            return Service.DefaultTpClientSettings();
        }
    }
}
