/*
 * Routes the start, break, commit, end and cancel steps of live time logging, plus loading and
 * saving the active time entry. Each goes to the local Service or the remote proxy for the
 * connection, switching on its type and throwing ArgumentOutOfRangeException for unknown values.
 * No remote call receives the connection. GetTimeEntryLoggingState has no connection and always
 * runs on the local Service.
 */
namespace TellaLin.WebServicesClient
{
    using System; 
    using PrilaVia.Utils;
    using TellaLin.Dao;
    using TellaLin.Dao.Enums;
    using TellaLin.Dao.TimeEntries;
    using TellaLin.Interfaces.Core;
    using TellaLin.Interfaces.TimeEntrfyLoggingService;
    using TellaLin.WebServicesClient.Generic;

    public class TimeEntryLoggingServiceSwitch : RemoteServiceBase<TimeEntryLoggingService, ITimeEntryLoggingService>, ITimeEntryLoggingService, ITellaLinService
    {
        public TimeEntryLoggingServiceSwitch(ITimeEntryLoggingService impl) : base(impl)
        {
            
        }


        #region Implementation of ITimeEntryLoggingService

        /// <summary>
        /// Asks for the user's state by id, whereas GetTimeEntryLoggingState below takes an entry
        /// object instead.
        /// </summary>
        public TimeEntryLoggingState GetUserLoggingState(ITellaLinConnection connection, Guid userId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.GetUserLoggingState(connection, userId);
                case ConnectionType.WebService:
                    return WebService(connection).GetUserLoggingState(userId);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// There is no connection to route on, so this always calls the local Service, even when
        /// other calls for the same user go to the web service.
        /// </summary>
        public TimeEntryLoggingState GetTimeEntryLoggingState(IActiveTimeEntry timeEntry)
        {
            return Service.GetTimeEntryLoggingState(timeEntry);
        }

        public void StartWorkTimeLogging(ITellaLinConnection connection, Guid userId, Guid projectId, String taskDescription)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.StartWorkTimeLogging(connection, userId, projectId, taskDescription);
                    break;
                case ConnectionType.WebService:
                     // The project id and task description are sent as given; nothing is
                     // converted.
                     WebService(connection).StartWorkTimeLogging(userId, projectId, taskDescription);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void StartBreakTimeLogging(ITellaLinConnection connection, Guid userId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.StartBreakTimeLogging(connection, userId);
                    break;
                case ConnectionType.WebService:
                    WebService(connection).StartBreakTimeLogging(userId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Commit, End and Cancel share one shape: the user id is routed to the chosen side and
        /// nothing is returned.
        /// </summary>
        public void CommitLogging(ITellaLinConnection connection, Guid userId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.CommitLogging(connection,userId);
                    break;
                case ConnectionType.WebService:
                    WebService(connection).CommitLogging(userId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void EndLogging(ITellaLinConnection connection, Guid userId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.EndLogging(connection,userId);
                    break;
                case ConnectionType.WebService:
                    WebService(connection).EndLogging(userId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void CancelLogging(ITellaLinConnection connection, Guid userId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.CancelLogging(connection,userId);
                    break;
                case ConnectionType.WebService:
                    WebService(connection).CancelLogging(userId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IActiveTimeEntry LoadActiveTimeEntry(ITellaLinConnection connection, Guid userId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.LoadActiveTimeEntry(connection,userId);
                case ConnectionType.WebService:
                    // The remote entry is returned directly, with no list copy or adapter.
                    return WebService(connection).LoadActiveTimeEntry(userId);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IActiveTimeEntry SaveActiveTimeEntry(ITellaLinConnection connection, IActiveTimeEntry timeEntry)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.SaveActiveTimeEntry(connection, timeEntry);
                case ConnectionType.WebService:
                    // The entry is sent as an ActiveTimeEntryStub clone, so on the remote path the
                    // caller sees the saved state only through the returned entry.
                    return WebService(connection).SaveActiveTimeEntry(ObjectHelper.Clone<ActiveTimeEntryStub, IActiveTimeEntry>(timeEntry));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

    }

}
