using System;
using System.Collections.Generic;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.SummaryService;

namespace TellaLin.Business
{
	/// <summary>
	/// The month summaries kept in memory, by user, month and year.
	/// </summary>
	public class SummaryServiceCache : BusinessServiceBase, ISummaryServiceCache
	{
		private readonly Dictionary<string, ISummary> summaries = new Dictionary<string, ISummary>();

		private static string Key(Guid userId, int month, int year)
		{
			return userId + "/" + year.ToString("0000") + "/" + month.ToString("00");
		}

		/// <summary>Drops the user's summaries after the month, and of that month when includingTheCurrent.</summary>
		public void RemoveSummariesFromCache(Guid userId, int month, int year, bool includingTheCurrent)
		{
			string from = Key(userId, month, year);
			string prefix = userId + "/";
			lock (this.summaries)
			{
				foreach (string key in new List<string>(this.summaries.Keys))
				{
					int order = string.CompareOrdinal(key, from);
					if (key.StartsWith(prefix) && (order > 0 || (order == 0 && includingTheCurrent)))
						this.summaries.Remove(key);
				}
			}
		}
	}
}
