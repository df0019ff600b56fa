/*
 * Routes work-model calls either to the wrapped local service or to the connection's web-service
 * proxy, chosen by UseWebService. Saves clone the model into WorkModelStub for the proxy.
 * GetWorkDayModels rebuilds the proxy's workday array into a dictionary keyed by day.
 * CreateWorkModel and CopyWorkModel take no connection and always use the local service.
 */
#region

using System;
using System.Collections.Generic;
using PrilaVia.Utils;
using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Interfaces;
using TellaLin.Interfaces.Core;
using TellaLin.WebServicesClient.Generic;
using WorkModelService=TellaLin.WebServicesClient.Generic.WorkModelService;

#endregion

namespace TellaLin.WebServicesClient
{
  [Serializable]
  public class WorkModelServiceSwitch : RemoteServiceBase<WorkModelService, IWorkModelService>, IWorkModelService, ITellaLinService
  {
    #region c'tor

    public WorkModelServiceSwitch(IWorkModelService impl)
      : base(impl)
    {
    }

    #endregion

    #region IWorkModelService Members

    public IWorkModel GetWorkModel(ITellaLinConnection connection, Guid userId, DateTime date)
    {
      if (UseWebService(connection))
        return WebService(connection).GetWorkModel(userId, date);
      else
        return Service.GetWorkModel(connection, userId, date);
    }

    public Dictionary<DateTime, IWorkday> GetWorkDayModels(ITellaLinConnection connection, Guid userId, DateTime startDate, DateTime endDate)
    {
      if (UseWebService(connection))
      {
        var tmp = WebService(connection).GetWorkDayModels(userId, startDate, endDate);
        // The dictionary's capacity is the array length. Each key is the date part of BeginOfWork,
        // so a workday beginning at 08:30 is stored under that day's midnight, and two workdays on
        // the same day make Add throw ArgumentException.
        var res = new Dictionary<DateTime,IWorkday>(tmp.Length);
        // The foreach casts every element to WorkdayStub, so an element of another type throws
        // InvalidCastException.
        foreach (WorkdayStub workday in tmp)
          res.Add(workday.BeginOfWork.Date, workday);
        return res;
      }
      else
        return Service.GetWorkDayModels(connection, userId, startDate, endDate);
    }

    public IWorkday GetWorkDayModel(ITellaLinConnection connection, Guid userId, DateTime date)
    {
      if (UseWebService(connection))
        return WebService(connection).GetWorkDayModel(userId, date);
      else
        return Service.GetWorkDayModel(connection, userId, date);
    }

    public IWorkModel SaveWorkModel(ITellaLinConnection connection, IWorkModel workmodel)
    {
      if (UseWebService(connection))
      {
        // The proxy takes the stub type, so the model is cloned first.
        var obj = ObjectHelper.Clone<WorkModelStub, IWorkModel>(workmodel);

        return WebService(connection).SaveWorkModel(obj);
      }
      else
        return Service.SaveWorkModel(connection, workmodel);
    }

    public IWorkModel LoadWorkModel(ITellaLinConnection connection, Guid workModelId)
    {
      if (UseWebService(connection))
        return WebService(connection).LoadWorkModel(workModelId);
      else
        return Service.LoadWorkModel(connection, workModelId);
    }

    public IWorkModel CreateWorkModel(DateTime validSince, TimeSpan defaultBeginOfWork)
    {
      // No connection is given, so this call never goes remote.
      return Service.CreateWorkModel(validSince, defaultBeginOfWork);
    }

    public void DeleteWorkModel(ITellaLinConnection connection, Guid workModelId)
    {
      if (UseWebService(connection))
        WebService(connection).DeleteWorkModel(workModelId);
      else
        Service.DeleteWorkModel(connection, workModelId);
    }

    public IWorkModel CopyWorkModel(IWorkModel model)
    {
      // Like CreateWorkModel, copying is always done by the local service.
      return Service.CopyWorkModel(model);
    }

    #endregion
  }
}
