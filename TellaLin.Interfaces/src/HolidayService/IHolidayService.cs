/*
 * Declares a holiday contract in which every member takes the caller's ITellaLinConnection first.
 * Country lists are read from and written to the database as List<ICountry>. Holiday searches
 * return time entries. A user and date pair maps to a bool. Districts are listed by a country
 * Guid.
 */
using System;
using System.Collections.Generic;

using PrilaVia.Model.PublicHolidays;

using TellaLin.Dao;
using TellaLin.Dao.TimeEntries;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.HolidayService {
	public interface IHolidayService : ITellaLinService {
		List<ICountry> GetHolidayDefinitionsFromDb(ITellaLinConnection connection);
		void SetHolidayDefinitionsToDb(ITellaLinConnection connection, List<ICountry> countryVOCollection);
		List<ITimeEntry> SearchHolidays(ITellaLinConnection connection, IHolidaySearch search);
		bool IsBankHoliday(ITellaLinConnection connection, Guid userId, DateTime date);
		List<ICountry> GetCountryCollection(ITellaLinConnection connection);
		List<IDistrict> GetDistrictCollection(ITellaLinConnection connection, Guid countryId);
		IDistrict LoadDistrict(ITellaLinConnection connection, Guid districtId);
		ICountry LoadCountry(ITellaLinConnection connection, Guid countryId);
	}
}
