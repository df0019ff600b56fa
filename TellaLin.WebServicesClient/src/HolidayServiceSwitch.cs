/*
 * Routes each holiday and country operation either to the Service member or to a remote proxy
 * obtained for the connection, choosing on every call. On the remote path the connection only
 * picks the proxy and is not sent. Interface inputs are converted to stub types first, and remote
 * results are copied into new lists so both paths return the same List types. Most methods test
 * UseWebService and fall through to local otherwise. The two Load methods switch on the connection
 * type and throw ArgumentOutOfRangeException for any value besides Local and WebService.
 */
namespace TellaLin.WebServicesClient
{
    using System; 
    using System.Collections.Generic;
    using System.Linq;
    using PrilaVia.Model.PublicHolidays;
    using PrilaVia.Utils;
    using TellaLin.Dao;
    using TellaLin.Dao.TimeEntries;
    using TellaLin.Interfaces.Core;
    using TellaLin.Interfaces.HolidayService;
    using TellaLin.WebServicesClient.Generic;

    public class HolidayServiceSwitch : RemoteServiceBase<HolidayService, IHolidayService>, IHolidayService, ITellaLinService
    {
        public HolidayServiceSwitch(IHolidayService impl) : base(impl)
        {
            
        }

        #region - Interface IImportHolidayService -

        public List<ICountry> GetHolidayDefinitionsFromDb(ITellaLinConnection connection)
        {
            if (UseWebService(connection))
                return new List<ICountry>(WebService(connection).GetHolidayDefinitionsFromDb());

            return Service.GetHolidayDefinitionsFromDb(connection);
        }

        public void SetHolidayDefinitionsToDb(ITellaLinConnection connection, List<ICountry> countryVOCollection)
        {
            if (UseWebService(connection))
            {
                // Each ICountry is converted to a CountryStub and the result turned into an array,
                // which is the form the remote call is given.
                var stubs = ObjectHelper.CloneCollection<CountryStub, ICountry>(countryVOCollection);
                WebService(connection).SetHolidayDefinitionsToDb(stubs.ToArray());
                return;
            }
            
            Service.SetHolidayDefinitionsToDb(connection, countryVOCollection);
        }

        public List<ITimeEntry> SearchHolidays(ITellaLinConnection connection, IHolidaySearch search)
        {
            if (UseWebService(connection))
            {
                // The criteria go over as a HolidaySearchStub clone; the caller's own object
                // reaches only the local path.
                HolidaySearchStub param = ObjectHelper.Clone<HolidaySearchStub, IHolidaySearch>(search);
                return new List<ITimeEntry>(WebService(connection).SearchHolidays(param));
            }
            
            return Service.SearchHolidays(connection, search);
        }

        public bool IsBankHoliday(ITellaLinConnection connection, Guid userId, DateTime date)
        {
            // The remote bool is returned as is; no conversion is needed.
            if (UseWebService(connection))
                return WebService(connection).IsBankHoliday(userId, date);
            
            return Service.IsBankHoliday(connection, userId, date);
        }

        #endregion

        #region - IMaintenanceHolidayService -

        public List<ICountry> GetCountryCollection(ITellaLinConnection connection)
        {
            if (UseWebService(connection))
                return new List<ICountry>(WebService(connection).GetCountryCollection());
            
            return Service.GetCountryCollection(connection);
        }

        public List<IDistrict> GetDistrictCollection(ITellaLinConnection connection, Guid countryId)
        {
            if (UseWebService(connection))
                return new List<IDistrict>(WebService(connection).GetDistrictCollection(countryId));
            
            return Service.GetDistrictCollection(connection, countryId);
        }

        public IDistrict LoadDistrict(ITellaLinConnection connection, Guid districtId)
        {
            // Unlike the methods above, a connection type other than Local or WebService is
            // rejected here rather than treated as local.
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.LoadDistrict(connection, districtId);
                case ConnectionType.WebService:
                    return WebService(connection).LoadDistrict(districtId);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public ICountry LoadCountry(ITellaLinConnection connection, Guid countryId)
        {
            switch (GetConnectionType(connection))
            {
                case ConnectionType.Local:
                    return Service.LoadCountry(connection, countryId);
                case ConnectionType.WebService:
                    return WebService(connection).LoadCountry(countryId);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

    }

}
