/*
 * Declares the work-model contract: models are looked up by user and date, loaded, saved, deleted
 * and copied through a connection. CreateWorkModel and CopyWorkModel take no connection parameter.
 */
using System;
using System.Collections.Generic;

using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces {
	public interface IWorkModelService : ITellaLinService {
		IWorkModel GetWorkModel(ITellaLinConnection connection, Guid userId, DateTime date);
		/// <summary>
		/// Returns one workday model per DateTime key across the startDate to endDate range.
		/// </summary>
		Dictionary<DateTime, IWorkday> GetWorkDayModels(ITellaLinConnection connection, Guid userId, DateTime startDate, DateTime endDate);
		IWorkday GetWorkDayModel(ITellaLinConnection connection, Guid userId, DateTime date);
		IWorkModel SaveWorkModel(ITellaLinConnection connection, IWorkModel workmodel);
		IWorkModel LoadWorkModel(ITellaLinConnection connection, Guid workModelId);
		IWorkModel CreateWorkModel(DateTime validSince, TimeSpan defaultBeginOfWork);
		void DeleteWorkModel(ITellaLinConnection connection, Guid workModelId);
		IWorkModel CopyWorkModel(IWorkModel model);
	}
}
