using System;
using TellaLin.Dao.Core;

namespace PrilaVia.Model.PublicHolidays
{
	/// <summary>
	/// A country with its public holidays.
	/// </summary>
	public interface ICountry
	{
		/// <summary>The country's name.</summary>
		string Name { get; }
	}

	/// <summary>
	/// A district of a country, with public holidays of its own.
	/// </summary>
	public interface IDistrict
	{
		/// <summary>The district's name.</summary>
		string Name { get; }
	}

	/// <summary>
	/// What public holidays are searched by.
	/// </summary>
	public interface IHolidaySearch
	{
	}

	/// <summary>
	/// A country, as the services hand it on.
	/// </summary>
	[Serializable]
	public class CountryStub : EntityStub, ICountry
	{
		/// <summary>The country's name.</summary>
		public string Name { get; set; }
		/// <summary>The country's districts.</summary>
		public DistrictStub[] Districts { get; set; }
	}

	/// <summary>
	/// A district, as the services hand it on.
	/// </summary>
	[Serializable]
	public class DistrictStub : EntityStub, IDistrict
	{
		/// <summary>The district's name.</summary>
		public string Name { get; set; }
	}

	/// <summary>
	/// What public holidays are searched by, as the services hand it on.
	/// </summary>
	[Serializable]
	public class HolidaySearchStub : EntityStub, IHolidaySearch
	{
	}

	/// <summary>
	/// The country and district a user works in.
	/// </summary>
	[Serializable]
	public class CountryInfo
	{
		/// <summary>The country's id.</summary>
		public Guid CountryId { get; set; }
		/// <summary>The district's id.</summary>
		public Guid DistrictId { get; set; }
	}
}
