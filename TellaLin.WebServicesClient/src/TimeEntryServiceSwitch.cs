/*
 * Routes every time-entry operation either to the local implementation held by the base class or
 * to a web-service proxy fetched per connection, chosen by UseWebService or GetConnectionType. The
 * local branches pass the connection through unchanged, while the remote branches drop it, clone
 * interface arguments into TimeEntryStub or TimeEntryFilterStub, and turn array results into lists
 * through ListAdapter. Remote writes that change a user's month then remove that month's cached
 * summaries through Facade.Factory.SummaryServiceCache. Remote deletions first ask the proxy for
 * each entry's user and first logon time, so the right months can be cleared after the delete.
 */
#region

using System;
using System.Collections.Generic;
using PrilaVia.Data.Util;
using PrilaVia.Utils;
using TellaLin.Dao;
using TellaLin.Dao.TimeEntries;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;
using TellaLin.Interfaces.TimeEntryService;
using TellaLin.WebServicesClient.Generic;
using TimeEntryService = TellaLin.WebServicesClient.Generic.TimeEntryService;

#endregion

namespace TellaLin.WebServicesClient
{
  [Serializable]
  public class TimeEntryServiceSwitch : RemoteServiceBase<TimeEntryService, ITimeEntryService>, ITimeEntryService, ITellaLinService
  {
    #region c'tor

    /// <summary>
    /// impl is handed to RemoteServiceBase, and the local branches below reach it again through
    /// Service.
    /// </summary>
    public TimeEntryServiceSwitch(ITimeEntryService impl)
      : base(impl)
    {
    }

    #endregion

    #region ITimeEntryService Members

    #region Calculations

    public ITimeEntry CalcWorktime(ITellaLinConnection connection, ITimeEntry timeEntry)
    {
      if (UseWebService(connection))
      {
        // The proxy takes the stub type, not the interface, so the entry is cloned into a
        // TimeEntryStub; the caller gets back the proxy's result, not the entry it passed in.
        var obj = ObjectHelper.Clone<TimeEntryStub, ITimeEntry>(timeEntry);

        return WebService(connection).CalcWorktime(obj);
      }
      else
        return Service.CalcWorktime(connection, timeEntry);
    }

    #endregion

    #region Save/Load

    public ITimeEntry SaveTimeEntry(ITellaLinConnection connection, ITimeEntry timeEntry)
    {
      // This overload always asks for the summary to be calculated, which on the remote path also
      // clears the cached month.
      return SaveTimeEntry(connection, timeEntry, true);
    }

    /// <summary>
    /// Save a time entry.
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="timeEntry"></param>
    /// <param name="calculateSummary"></param>
    /// <returns></returns>
    public ITimeEntry SaveTimeEntry(ITellaLinConnection connection, ITimeEntry timeEntry, bool calculateSummary)
    {
      if (UseWebService(connection))
      {
        var obj = ObjectHelper.Clone<TimeEntryStub, ITimeEntry>(timeEntry);

        var result = WebService(connection).SaveTimeEntry(obj, calculateSummary);

        // With calculateSummary false the cache is left as it is. The month and year come from the
        // passed entry's LogonDate, not from the returned result, so an entry logged in month 3
        // clears that user's month 3 summaries of the same year.
        if (calculateSummary)
          // Date grenzen wurden nicht verändert, nachträgliches Löschen der Summary ist notwendig.
          Facade.Factory.SummaryServiceCache.RemoveSummariesFromCache(timeEntry.UserId, timeEntry.LogonDate.Month, timeEntry.LogonDate.Year, true);

        return result;
      }
      else
        return Service.SaveTimeEntry(connection, timeEntry, calculateSummary);
    }

    public void SaveTimeEntrySeries(ITellaLinConnection connection, ITimeEntry entry)
    {
      if (UseWebService(connection))
      {
        // There is no flag here, unlike SaveTimeEntry: every remote series save clears the cached
        // summaries, and the cleared month is the one of the passed entry's LogonDate.
        var stub = ObjectHelper.Clone<TimeEntryStub, ITimeEntry>(entry);

        WebService(connection).SaveTimeEntrySeries(stub);

        // Date grenzen wurden nicht verändert, nachträgliches Löschen der Summary ist notwendig.
        Facade.Factory.SummaryServiceCache.RemoveSummariesFromCache(entry.UserId, entry.LogonDate.Month, entry.LogonDate.Year, true);
      }
      else
        Service.SaveTimeEntrySeries(connection, entry);
    }

    public ITimeEntry CreateNewTimeEntry(ITellaLinConnection connection, Guid userId, DateTime baseDate)
    {
      if (UseWebService(connection))
        return WebService(connection).CreateNewTimeEntry(userId, baseDate);
      else
        return Service.CreateNewTimeEntry(connection, userId, baseDate);
    }

    public ITimeEntry LoadTimeEntry(ITellaLinConnection connection, Guid timeEntryId)
    {
      if (UseWebService(connection))
        return WebService(connection).LoadTimeEntry(timeEntryId);
      else
        return Service.LoadTimeEntry(connection, timeEntryId);
    }

    public void DeleteTimeEntry(ITellaLinConnection connection, Guid timeEntryId)
    {
      if (UseWebService(connection))
      {
        // The user and first logon time are requested before the delete, so the months to clear
        // are known once the entry is gone; the local branch does no cache work here.
        var ranges = WebService(connection).GetFirstLogonTimePerUser(new [] { timeEntryId });

        WebService(connection).DeleteTimeEntry(timeEntryId);

        // Date grenzen wurden direkt verändert, Löschung auch in Summary wichtig
        foreach (var range in ranges)
          Facade.Factory.SummaryServiceCache.RemoveSummariesFromCache(range.UserId, range.LogonTime.Month, range.LogonTime.Year, true);
      }
      else
        Service.DeleteTimeEntry(connection, timeEntryId);
    }

    #endregion

    #region Search/Filtering

    public List<ITimeEntry> SearchTimeEntries(ITellaLinConnection connection, ITimeEntryFilter filterCriteria)
    {
      if (UseWebService(connection))
      {
        var obj = ObjectHelper.Clone<TimeEntryFilterStub, ITimeEntryFilter>(filterCriteria);

        var result = WebService(connection).SearchTimeEntries(obj);

        // ListAdapter exposes the proxy's result as ITimeEntry items, and the List constructor
        // copies them into a new list.
        var adapter = new ListAdapter<ITimeEntry>(result);

        return new List<ITimeEntry>(adapter);
      }
      else
        return Service.SearchTimeEntries(connection, filterCriteria);
    }

    public List<ITimeEntryRangeProjection> GetTimeEntryRange(ITellaLinConnection connection, ITimeEntryFilter filterCriteria)
    {
      // Any ConnectionType value other than Local and WebService ends in
      // ArgumentOutOfRangeException instead of a default route.
      switch (GetConnectionType(connection))
      {
        case ConnectionType.Local:
          return Service.GetTimeEntryRange(connection, filterCriteria);

        case ConnectionType.WebService:
          {
            var obj = ObjectHelper.Clone<TimeEntryFilterStub, ITimeEntryFilter>(filterCriteria);

            var res = WebService(connection).GetTimeEntryRangeList(obj);

            var adapter = new ListAdapter<ITimeEntryRangeProjection>(res);

            return new List<ITimeEntryRangeProjection>(adapter);
          }

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    #endregion

    #region Deletion

    public void DeleteTimeEntries(ITellaLinConnection connection, List<Guid> items)
    {
      if (UseWebService(connection))
      {
        // The ranges are fetched for the same ids before the entries are deleted; each returned
        // range then clears one user and month in the loop below.
        var ranges = WebService(connection).GetFirstLogonTimePerUser(items.ToArray());

        WebService(connection).DeleteTimeEntries(items.ToArray());

        // Date grenzen wurden direkt verändert, Löschung auch in Summary wichtig
        foreach (var range in ranges)
          Facade.Factory.SummaryServiceCache.RemoveSummariesFromCache(range.UserId, range.LogonTime.Month, range.LogonTime.Year, true);
      }
      else
        Service.DeleteTimeEntries(connection, items);
    }

    #endregion

    #region Additional Methods

    public void ValidateTimeEntry(ITellaLinConnection connection, ITimeEntry timeEntryToValidate, bool entrySeries)
    {
      if (UseWebService(connection))
      {
        var obj = ObjectHelper.Clone<TimeEntryStub, ITimeEntry>(timeEntryToValidate);

        WebService(connection).ValidateTimeEntry(obj, entrySeries);
      }
      else
        Service.ValidateTimeEntry(connection, timeEntryToValidate, entrySeries);
    }

    public bool CheckTimeEntryOverlapping(ITellaLinConnection connection,
                                          ITimeEntry entryToCheckOverlapping)
    {
      // The overlap answer is passed through from whichever side handles it, and the proxy sees
      // only the cloned stub.
      if (UseWebService(connection))
      {
        var obj = ObjectHelper.Clone<TimeEntryStub, ITimeEntry>(entryToCheckOverlapping);

        return WebService(connection).CheckTimeEntryOverlapping(obj);
      }
      else
        return Service.CheckTimeEntryOverlapping(connection, entryToCheckOverlapping);
    }

    public void GetTimeEntryRange(ITellaLinConnection connection, Guid userId, out DateTime? firstEntry, out DateTime? lastEntry)
    {
      // Both out values are set to null first, because C# requires them to be assigned on every
      // path and the remote branch can return early on a null range.
      firstEntry = null;
      lastEntry = null;

      if (UseWebService(connection))
      {
        var range = WebService(connection).GetTimeEntryRange(userId);

        // A null range from the proxy means the caller gets null for both the first and the last
        // entry.
        if (range == null)
          return;

        firstEntry = range.FirstEntry;
        lastEntry = range.LastEntry;
      }
      else
        Service.GetTimeEntryRange(connection, userId, out firstEntry, out lastEntry);
    }

    public void MarkTimeEntries(ITellaLinConnection connection, List<Guid> timeEntryIds, bool paid)
    {
      // The proxy takes arrays, so the id list is copied with ToArray; no summary cache is cleared
      // after marking.
      if (UseWebService(connection))
        WebService(connection).MarkTimeEntries(timeEntryIds.ToArray(), paid);
      else
        Service.MarkTimeEntries(connection, timeEntryIds, paid);
    }

    public void CopyEntries(ITellaLinConnection connection, Guid userId, List<ITimeEntry> entriesToCopy,
                            DateTime baseDate)
    {
      if (UseWebService(connection))
      {
        // Each entry is cloned into a TimeEntryStub and sent as an array; the copies land on
        // baseDate, so that month's cached summaries of the user are cleared afterwards.
        var array = ObjectHelper.CloneCollection<TimeEntryStub, ITimeEntry>(entriesToCopy);

        WebService(connection).CopyEntries(userId, array.ToArray(), baseDate);

        Facade.Factory.SummaryServiceCache.RemoveSummariesFromCache(userId, baseDate.Month, baseDate.Year, true);
      }
      else
        Service.CopyEntries(connection, userId, entriesToCopy, baseDate);
    }

    public List<ITimeEntryRangeProjection> GetFirstLogonTimePerUser(ITellaLinConnection connection, List<Guid> timeEntryIds)
    {
      // This is a read-only lookup, so unlike the delete methods neither branch touches the
      // summary cache.
      switch (GetConnectionType(connection))
      {
        case ConnectionType.Local:
          return Service.GetFirstLogonTimePerUser(connection, timeEntryIds);

        case ConnectionType.WebService:
          {
            var res = WebService(connection).GetFirstLogonTimePerUser(timeEntryIds.ToArray());
            var adapter = new ListAdapter<ITimeEntryRangeProjection>(res);
            return new List<ITimeEntryRangeProjection>(adapter);
          }

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    #endregion

    #endregion
  }
}
