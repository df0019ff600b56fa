using System;

namespace PrilaVia.Utils
{
	/// <summary>
	/// Helpers for dates and times. A "hours100" value is hours as a decimal (7.5 for 7 h 30 min).
	/// </summary>
	public static class TimeHelper
	{
		/// <summary>The date of the first argument with the time of day of the second.</summary>
		public static DateTime MergeDateTime(DateTime date, DateTime time)
		{
			return date.Date.Add(time.TimeOfDay);
		}

		/// <summary>The hours as a time of day (7.5 gives 07:30:00).</summary>
		public static DateTime ToDateTime(double hours100)
		{
			return DateTime.MinValue.AddHours(hours100);
		}

		/// <summary>The first day of the date's month.</summary>
		public static DateTime FirstDateInMonth(DateTime d)
		{
			return new DateTime(d.Year, d.Month, 1);
		}

		/// <summary>The last day of the date's month.</summary>
		public static DateTime LastDateInMonth(DateTime d)
		{
			return new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));
		}
	}
}
