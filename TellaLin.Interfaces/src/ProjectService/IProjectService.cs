/*
 * Declares project operations that take a connection: creating, saving, loading, copying and
 * deleting projects, searching all projects or only active ones, and finding the projects a user
 * used last. SaveProject returns an IProject, which the caller can use in place of the one it
 * passed.
 */
using System;
using System.Collections.Generic;

using TellaLin.Dao;
using TellaLin.Dao.Projects;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.ProjectService {
	public interface IProjectService : ITellaLinService {
		IProject CreateProject(ITellaLinConnection connection);
		List<IProject> SearchActiveProjects(ITellaLinConnection connection, IProjectSearch searchCriteria);
		List<IProject> SearchProjects(ITellaLinConnection connection, IProjectSearch projectSearch);
		List<ILastUsedProject> SearchProjectsLastUsedByUser(ITellaLinConnection connection, Guid userId, int backDateDays);
		IProject SaveProject(ITellaLinConnection connection, IProject project);
		IProject LoadProject(ITellaLinConnection connection, Guid projectId);
		ILastUsedProject GetLastProjectUsedByUser(ITellaLinConnection connection, Guid userId);
		void DeleteProject(ITellaLinConnection connection, Guid projectId);
		string GetProjectName(ITellaLinConnection connection, Guid projectId);
		/// <summary>
		/// Returns only the new project's Guid, so a caller that needs the copy loads it with
		/// LoadProject.
		/// </summary>
		Guid CopyProject(ITellaLinConnection connection, Guid projectId, string copiedProjectName);
		Guid GetDefaultProjectId(ITellaLinConnection connection);
	}
}
