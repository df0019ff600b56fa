/*
 * Routes saving, loading, searching, updating and deleting of time entry filters to the local
 * Service or the remote proxy for the connection. It switches on the connection type and throws
 * ArgumentOutOfRangeException for anything but Local and WebService. On the remote path, filters
 * and search criteria are converted to stub clones. The search result passes through a ListAdapter
 * into a new list, and the batch call turns both of its lists into arrays.
 */
namespace TellaLin.WebServicesClient
{
    using System; 
    using System.Collections.Generic;
    using PrilaVia.Data.Util;
    using PrilaVia.Utils;
    using TellaLin.Dao;
    using TellaLin.Dao.TimeEntries;
    using TellaLin.Interfaces.Core;
    using TellaLin.Interfaces.TimeEntryFilterService;
    using TellaLin.WebServicesClient.Generic;

    public class TimeEntryFilterServiceSwitch : RemoteServiceBase<TimeEntryFilterService, ITimeEntryFilterService>, ITimeEntryFilterService, ITellaLinService
    {
        public TimeEntryFilterServiceSwitch(ITimeEntryFilterService impl) : base(impl)
        {
            
        }


        #region Implementation of ITimeEntryFilterService

        public ITimeEntryFilter SaveTimeEntryFilter(ITellaLinConnection connection, ITimeEntryFilter timeEntryFilter)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.SaveTimeEntryFilter(connection, timeEntryFilter);
                case ConnectionType.WebService:
                    // The filter goes over as a TimeEntryFilterStub clone, so on the remote path
                    // the saved state reaches the caller only through the returned filter.
                    return WebService(connection).SaveTimeEntryFilter(ObjectHelper.Clone<TimeEntryFilterStub, ITimeEntryFilter>(timeEntryFilter));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        public ITimeEntryFilter LoadTimeEntryFilter(ITellaLinConnection connection, Guid timeEntrySearchId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.LoadTimeEntryFilter(connection, timeEntrySearchId);
                case ConnectionType.WebService:
                    // Only the id is sent; the remote filter is returned without conversion.
                    return WebService(connection).LoadTimeEntryFilter(timeEntrySearchId);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public List<ITimeEntryFilter> SearchTimeEntryFilters(ITellaLinConnection connection, ITimeEntryFilterSearch searchFilterCriteria)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.SearchTimeEntryFilters(connection, searchFilterCriteria);
                case ConnectionType.WebService:
                    // Criteria become a TimeEntryFilterSearchStub. The result is wrapped in a
                    // ListAdapter<ITimeEntryFilter> and copied into a new list, matching the local
                    // return type.
                    return new List<ITimeEntryFilter>(new ListAdapter<ITimeEntryFilter>(WebService(connection).SearchTimeEntryFilters(ObjectHelper.Clone<TimeEntryFilterSearchStub, ITimeEntryFilterSearch>(searchFilterCriteria))));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void DeleteTimeEntryFilter(ITellaLinConnection connection, Guid filterId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.DeleteTimeEntryFilter(connection, filterId);
                    break;
                case ConnectionType.WebService:
                    WebService(connection).DeleteTimeEntryFilter(filterId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public ITimeEntryFilter UpdateTimeEntryFilter(ITellaLinConnection connection, ITimeEntryFilter filter)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.UpdateTimeEntryFilter(connection, filter);
                case ConnectionType.WebService:
                    // Same stub conversion as SaveTimeEntryFilter, sent to the separate remote
                    // update call.
                    return WebService(connection).UpdateTimeEntryFilter(ObjectHelper.Clone<TimeEntryFilterStub, ITimeEntryFilter>(filter));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void BatchFilterUpdate(ITellaLinConnection connection, List<ITimeEntryFilter> toUpdate, List<Guid> toDelete)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    Service.BatchFilterUpdate(connection, toUpdate, toDelete);
                    break;
                case ConnectionType.WebService:
                    // Both lists travel in one remote call as arrays: each filter to update is
                    // cloned into a TimeEntryFilterStub, while the ids in toDelete are copied as
                    // they are. toDelete must not be null here because ToArray is called on it;
                    // the local path hands both lists on unchanged.
                    WebService(connection).BatchFilterUpdate(ObjectHelper.CloneCollection<TimeEntryFilterStub, ITimeEntryFilter>(toUpdate).ToArray(), toDelete.ToArray());
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }

}
