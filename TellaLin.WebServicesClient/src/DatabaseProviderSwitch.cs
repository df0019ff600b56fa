/*
 * Serves IDatabaseProvider calls according to GetConnectionType. Local connections go to the
 * wrapped local provider, and web service connections go to the cached SOAP proxy, which takes no
 * connection argument. Creating or prefilling a database, logical transactions and integrity
 * checks throw MethodNotAvailableException on a web connection. The version and availability
 * checks and GetAppVersion work on both paths. Each switch has a default branch that throws
 * ArgumentOutOfRangeException, which RemoteServiceBase.GetConnectionType cannot reach, since it
 * yields only Local or WebService.
 */
namespace TellaLin.WebServicesClient
{
    using System;
    using System.Collections.Generic;
    using PrilaVia.Data.Repository;
    using PrilaVia.Model.PublicHolidays;
    using TellaLin.Dao;
    using TellaLin.Dao.Core;
    using TellaLin.Interfaces.Core;
    using TellaLin.Interfaces.DatabaseProvider;
    using TellaLin.WebServicesClient.Generic;

    public class DatabaseProviderSwitch : RemoteServiceBase<DatabaseProvider, IDatabaseProvider>, IDatabaseProvider
    {
        public DatabaseProviderSwitch(IDatabaseProvider impl)
            : base(impl)
        {
        }

        public void IsDatabaseAvailable(ITellaLinConnection connection)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.IsDatabaseAvailable(connection);
                    break;
                case ConnectionType.WebService:
                    // The proxy is chosen by the connection's URL, credentials and UI culture, so
                    // the server checks the database behind this alias and user.
                    WebService(connection).IsDatabaseAvailable();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void IsDatabaseValid(ITellaLinConnection connection)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.IsDatabaseValid(connection);
                    break;
                case ConnectionType.WebService:
                    WebService(connection).IsDatabaseValid();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public double GetDatabaseVersion(ITellaLinConnection connection)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.GetDatabaseVersion(connection);
                case ConnectionType.WebService:
                    // On a local connection, DatabaseProvider reads the version from the
                    // connection after opening a persister; on the web path, the server reports
                    // it.
                    return WebService(connection).GetDatabaseVersion();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public ITellaLinConnection CreateConnection()
        {
            // With no connection to route by, this always asks the local provider, and
            // DatabaseProvider returns a connection typed SQLite.
            return Service.CreateConnection();
        }

        public void CreateDatabase(ITellaLinConnection connection)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.CreateDatabase(connection);
                    break;
                case ConnectionType.WebService:
                    // Only a local file can be created here, so web databases are never created
                    // through this switch.
                    throw new MethodNotAvailableException("CreateDatabase", "Connection", connection.ConnectionString);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void PreFillDatabase(ITellaLinConnection connection, List<ICountry> holidayDefinitions)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    // Local prefill inserts each country and, for CountryStub instances, their
                    // districts.
                    Service.PreFillDatabase(connection, holidayDefinitions);
                    break;
                case ConnectionType.WebService:
                    throw new MethodNotAvailableException("PreFillDatabase", "Connection", connection.ConnectionString);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void BeginLogicalTransaction(ITellaLinConnection connection)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    // Begin and commit both go through the local provider with the same
                    // connection; there is no web equivalent, so a transaction cannot span a web
                    // connection.
                    Service.BeginLogicalTransaction(connection);
                    break;
                case ConnectionType.WebService:
                    throw new MethodNotAvailableException("BeginLogicalTransaction", "Connection", connection.ConnectionString);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void CommitLogicalTransaction(ITellaLinConnection connection)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.CommitLogicalTransaction(connection);
                    break;
                case ConnectionType.WebService:
                    throw new MethodNotAvailableException("CommitLogicalTransaction", "Connection", connection.ConnectionString);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public List<IntegrityInfo> CheckDatabaseIntegrity(ITellaLinConnection connection)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    // The local DatabaseProvider also throws MethodNotAvailableException here, so
                    // this call fails on every connection type.
                    return Service.CheckDatabaseIntegrity(connection);
                case ConnectionType.WebService:
                    throw new MethodNotAvailableException("CheckDatabaseIntegrity", "Connection", connection.ConnectionString);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IAppVersion GetAppVersion(ITellaLinConnection connection, string applicationKey)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.GetAppVersion(connection, applicationKey);
                case ConnectionType.WebService:
                    // Like the local path, this returns the latest stored version for the key or
                    // whatever the server sends for none.
                    return WebService(connection).GetAppVersion(applicationKey);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
