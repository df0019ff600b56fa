/*
 * Routes monthly summaries, daily summaries, locking and country lookups to the local Service or
 * the remote proxy for the connection. Most methods test UseWebService and send every other
 * connection to the local path. The daily-summary range, DeleteForecastSummaries and
 * SearchSummaries instead switch on the connection type and throw for unknown values. Where remote
 * results differ in shape from the interface, they are adapted here: a CountryInfo is split into
 * two out values, a minimum date becomes null, and results are copied into new lists.
 */
namespace TellaLin.WebServicesClient
{
    using System; 
    using System.Collections.Generic;
    using PrilaVia.Model.PublicHolidays;
    using PrilaVia.Utils;
    using TellaLin.Dao;
    using TellaLin.Dao.Core;
    using TellaLin.Dao.Users;
    using TellaLin.Interfaces.Core;
    using TellaLin.Interfaces.SummaryService;
    using TellaLin.WebServicesClient.Generic;

    public class SummaryServiceSwitch : RemoteServiceBase<SummaryService, ISummaryService>, ISummaryService, ITellaLinService
    {
        public SummaryServiceSwitch(ISummaryService impl) : base(impl)
        {
            
        }


        #region Implementation of ISummaryService

        /// <summary>
        /// Has no switch of its own; it reaches either path through the range overload below.
        /// </summary>
        public IDailyBasedSummary LoadDailySummary(ITellaLinConnection connection, Guid userId, DateTime date)
        {
            // A date that TypeHelper treats as empty yields a new blank DailyBasedSummaryStub and
            // skips the lookup.
            if (TypeHelper.IsEmpty(date))
            {
                return new DailyBasedSummaryStub();
            }
            
            // Loads the whole calendar month containing date, then picks the entry whose Date
            // equals date.Date. A date with a time of day therefore matches a summary dated that
            // day at midnight. Find returns null when the month has no entry for that day.
            List<IDailyBasedSummary> list = LoadDailySummary(connection, userId, TimeHelper.FirstDateInMonth(date), TimeHelper.LastDateInMonth(date));
            return list.Find(summary => summary.Date == date.Date);
        }

        public List<IDailyBasedSummary> LoadDailySummary(ITellaLinConnection connection, Guid userId, DateTime fromDate, DateTime toDate)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.LoadDailySummary(connection, userId, fromDate, toDate);
                case ConnectionType.WebService:
                    return new List<IDailyBasedSummary>(WebService(connection).LoadDailySummary(userId, fromDate, toDate));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public ISummary CreateSummary(ITellaLinConnection connection, Guid userId, int month, int year)
        {
            if (UseWebService(connection))
                return WebService(connection).CreateSummary(userId, month, year);
            
            return Service.CreateSummary(connection, userId, month, year);
        }

        public ISummary LoadSummary(ITellaLinConnection connection, Guid userId, int month, int year)
        {
            if (UseWebService(connection))
                return WebService(connection).LoadSummary(userId, month, year);
            
            return Service.LoadSummary(connection, userId, month, year);
        }

        public void CalculateSummary(ITellaLinConnection connection, Guid userId, int month, int year)
        {
            if (UseWebService(connection))
            {
                WebService(connection).CalculateSummary(userId, month, year);
                return;
            }
            
            Service.CalculateSummary(connection, userId, month, year);
        }

        public SummaryResult SaveSummary(ITellaLinConnection connection, ISummary current)
        {
            if (UseWebService(connection))
            {
                // The summary is sent as a SummaryStub clone, and the SummaryResult comes straight
                // from the remote call.
                SummaryStub sumStub = ObjectHelper.Clone<SummaryStub, ISummary>(current);
                return WebService(connection).SaveSummary(sumStub);
            }
            
            return Service.SaveSummary(connection, current);
        }

        public void DeleteSummary(ITellaLinConnection connection, Guid userId, int month, int year)
        {
            if (UseWebService(connection))
            {
                WebService(connection).DeleteSummary(userId, month, year);
                return;
            }
            
            Service.DeleteSummary(connection, userId, month, year);
        }


        public void GetCountryInformation(ITellaLinConnection connection, Guid userId, DateTime currentDate, out Guid country, out Guid district)
        {
            if (UseWebService(connection))
            {
                // The remote call returns both ids in one CountryInfo, which is unpacked into the
                // out parameters. C# requires each path to assign both before returning.
                CountryInfo result = WebService(connection).GetCountryInformation(userId, currentDate);
                country = result.CountryId;
                district = result.DistrictId;
                return;
            }
            
            Service.GetCountryInformation(connection, userId, currentDate, out country, out district);
        }


        public DateTime? DeleteForecastSummaries(ITellaLinConnection connection, Guid userId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.DeleteForecastSummaries(connection, userId);
                case ConnectionType.WebService:
                    DateTime dt = WebService(connection).DeleteForecastSummaries(userId);
                    // The remote call returns a plain DateTime, so DateTime.MinValue is mapped to
                    // null. Callers thus see the same nullable result as on the local path.
                    return dt == DateTime.MinValue ? (DateTime?)null : dt;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public List<DateTime> GetSummaryLocking(ITellaLinConnection connection, Guid userId, out DateTime? lockedUpTo)
        {
            // lockedUpTo is handed straight to the remote call's out parameter, and the returned
            // dates are copied into a new list.
            if (UseWebService(connection))
                return new List<DateTime>(WebService(connection).GetSummaryLocking(userId, out lockedUpTo));
            
            return Service.GetSummaryLocking(connection, userId, out lockedUpTo);
        }

        public void SetSummaryLocking(ITellaLinConnection connection, Guid userId, DateTime lockUpTo)
        {
            if (UseWebService(connection))
            {
                WebService(connection).SetSummaryLocking(userId, lockUpTo);
                return;
            }
            
            Service.SetSummaryLocking(connection, userId, lockUpTo);
        }

        public bool IsSummaryLocked(ITellaLinConnection connection, Guid userId, int month, int year)
        {
            if (UseWebService(connection))
                return WebService(connection).IsSummaryLocked(userId, month, year);
            
            return Service.IsSummaryLocked(connection, userId, month, year);
        }

        public List<ISummary> SearchSummaries(ITellaLinConnection connection, ISummarySearch searchCriteria)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.SearchSummaries(connection, searchCriteria);
                case ConnectionType.WebService:
                    // Criteria go over as a SummarySearchStub. Unlike the project searches, the
                    // remote result is copied into a list without a ListAdapter.
                    return new List<ISummary>(WebService(connection).SearchSummaries(ObjectHelper.Clone<SummarySearchStub, ISummarySearch>(searchCriteria)));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }

}
