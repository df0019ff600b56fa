/*
 * Keeps projects in TP_PROJECTS and their tasks in TP_TASKS, joined by TP_PROJECTS_TASKLIST rows
 * (PARENTOBJECT is the project, PROPERTY the task). Every full read selects Columns and passes
 * through ToProject, which runs one more query for the tasks. SaveProject inserts a bare row on
 * first save, then writes every column with one UPDATE and rebuilds the task list. Deleting only
 * sets a flag, and the last-used lookups read the user's TP_ENTRIES joined to their project.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TellaLin.Dao;
using TellaLin.Dao.Projects;
using TellaLin.Interfaces.Core;
using TellaLin.Interfaces.ProjectService;

namespace TellaLin.Business
{
	/// <summary>
	/// The local project service: projects stored in TP_PROJECTS with their tasks.
	/// </summary>
	public class ProjectService : BusinessServiceBase, IProjectService
	{
		/// <summary>
		/// Shared by every full-project select; ToProject reads each of these names, so a new
		/// column must also be read there and written in SaveProject's UPDATE.
		/// </summary>
		private const string Columns = "ID, PROJECT, DESCRIPTION, DELETED, STARTDATE, ENDDATE, CURRENCY_STR, PRICE_PER_HOUR, VAT, COLOR, BACK_COLOR, CREATED, CREATED_BY, LASTUPDATE, LASTUPDATE_BY";

		/// <summary>A new project with the default currency and VAT; not stored yet.</summary>
		public IProject CreateProject(ITellaLinConnection connection)
		{
			ProjectStub project = new ProjectStub();
			// These defaults live only on the object until SaveProject, which inserts the row when
			// no stored project has its id.
			project.Currency = "€";
			project.Vat = 19;
			project.BackgroundColor = -1;
			return project;
		}

		/// <summary>The projects not deleted whose time frame, where they have one, holds today; by name.</summary>
		public List<IProject> SearchActiveProjects(ITellaLinConnection connection, IProjectSearch searchCriteria)
		{
			// Start is compared with the current time but end with today's midnight, so a project
			// ending today stays listed all day; an end of DateTime.MinValue counts as no end, and
			// a null DELETED as not deleted. Example: at 10:00 on the 5th, a project starting the
			// 6th is left out, one ending the 5th is kept.
			DataTable table = Query(connection,
				"SELECT " + Columns + " FROM TP_PROJECTS WHERE IFNULL(DELETED, 0) = 0 AND (STARTDATE IS NULL OR STARTDATE <= @p01) AND (ENDDATE IS NULL OR ENDDATE = @p02 OR ENDDATE >= @p03) ORDER BY PROJECT",
				DateTime.Now, DateTime.MinValue, DateTime.Today);
			List<IProject> projects = new List<IProject>();
			foreach (DataRow row in table.Rows)
				projects.Add(this.ToProject(connection, row));
			return projects;
		}

		/// <summary>The stored project with its tasks; null when none has the id.</summary>
		public IProject LoadProject(ITellaLinConnection connection, Guid projectId)
		{
			DataTable table = Query(connection, "SELECT " + Columns + " FROM TP_PROJECTS WHERE ID = @p01", projectId);
			return table.Rows.Count > 0 ? this.ToProject(connection, table.Rows[0]) : null;
		}

		/// <summary>Stores the project and its task list.</summary>
		public IProject SaveProject(ITellaLinConnection connection, IProject project)
		{
			// On first save only, a row with just the id and creation fields is inserted, so the
			// UPDATE below works alike for new and stored projects; Created and CreatedBy are not
			// changed afterwards.
			if (Query(connection, "SELECT ID FROM TP_PROJECTS WHERE ID = @p01", project.Id).Rows.Count == 0)
			{
				project.Created = DateTime.Now;
				project.CreatedBy = connection.CurrentUserId;
				Run(connection, "INSERT INTO TP_PROJECTS (ID, CREATED, CREATED_BY) VALUES (@p01, @p02, @p03)", project.Id, project.Created, project.CreatedBy);
			}
			project.LastUpdate = DateTime.Now;
			project.LastUpdateBy = connection.CurrentUserId;
			Run(connection, "UPDATE TP_PROJECTS SET PROJECT = @p01, DESCRIPTION = @p02, DELETED = @p03, STARTDATE = @p04, ENDDATE = @p05, CURRENCY_STR = @p06, PRICE_PER_HOUR = @p07, VAT = @p08, COLOR = @p09, BACK_COLOR = @p10, LASTUPDATE = @p11, LASTUPDATE_BY = @p12 WHERE ID = @p13",
				project.ProjectName, project.ProjectDescription, project.IsProjectDeleted, project.StartDate, project.EndDate, project.Currency, project.PricePerHour, project.Vat,
				project.TextColor, project.BackgroundColor, project.LastUpdate, project.LastUpdateBy, project.Id);

			// Tasks go before their links because this delete finds them through the link rows;
			// with the links removed first, the old task rows would stay behind. A null TaskList
			// therefore leaves the project with no tasks.
			Run(connection, "DELETE FROM TP_TASKS WHERE ID IN (SELECT PROPERTY FROM TP_PROJECTS_TASKLIST WHERE PARENTOBJECT = @p01)", project.Id);
			Run(connection, "DELETE FROM TP_PROJECTS_TASKLIST WHERE PARENTOBJECT = @p01", project.Id);
			if (project.TaskList != null)
			{
				foreach (ITask task in project.TaskList)
				{
					// A task that is not a TaskStub has no id to keep, so it gets a new one on
					// each save.
					Guid taskId = task is TaskStub ? ((TaskStub)task).Id : Guid.NewGuid();
					Run(connection, "INSERT INTO TP_TASKS (ID, DESCRIPTION) VALUES (@p01, @p02)", taskId, task.Description);
					Run(connection, "INSERT INTO TP_PROJECTS_TASKLIST (PARENTOBJECT, PROPERTY) VALUES (@p01, @p02)", project.Id, taskId);
				}
			}
			project.IsNew = false;
			return project;
		}

		/// <summary>The distinct project and task pairs of the user's entries of the last days, newest first.</summary>
		public List<ILastUsedProject> SearchProjectsLastUsedByUser(ITellaLinConnection connection, Guid userId, int backDateDays)
		{
			// Example: backDateDays 7 on the 10th gives the 3rd at midnight, so every entry of the
			// 3rd counts.
			return LastUsed(connection, userId, DateTime.Today.AddDays(-backDateDays), -1);
		}

		/// <summary>The project and task the user logged last; null when he logged none.</summary>
		public ILastUsedProject GetLastProjectUsedByUser(ITellaLinConnection connection, Guid userId)
		{
			// DateTime.MinValue sets no lower bound, and limit 1 keeps only the newest pair.
			List<ILastUsedProject> last = LastUsed(connection, userId, DateTime.MinValue, 1);
			return last.Count > 0 ? last[0] : null;
		}

		private static List<ILastUsedProject> LastUsed(ITellaLinConnection connection, Guid userId, DateTime since, int limit)
		{
			// Grouping uses the description with null turned into '', so entries without one and
			// with an empty one merge into one task; the inner join drops entries whose project
			// row is gone, but flagged-deleted projects still appear. Groups are sorted by their
			// latest logon.
			DataTable table = Query(connection,
				"SELECT e.PROJECT AS PROJECT, p.PROJECT AS PROJECTNAME, IFNULL(e.DESCRIPTION, '') AS TASK, max(e.LOGON) AS LASTLOGON FROM TP_ENTRIES e INNER JOIN TP_PROJECTS p ON e.PROJECT = p.ID WHERE e.[USER] = @p01 AND e.LOGON >= @p02 GROUP BY e.PROJECT, p.PROJECT, IFNULL(e.DESCRIPTION, '') ORDER BY LASTLOGON DESC LIMIT @p03",
				userId, since, limit);
			List<ILastUsedProject> result = new List<ILastUsedProject>();
			foreach (DataRow row in table.Rows)
			{
				LastUsedProjectStub last = new LastUsedProjectStub();
				last.ProjectId = Value<Guid>(row, "PROJECT");
				last.ProjectName = Value<string>(row, "PROJECTNAME");
				last.TaskDescription = Value<string>(row, "TASK");
				result.Add(last);
			}
			return result;
		}

		private IProject ToProject(ITellaLinConnection connection, DataRow row)
		{
			ProjectStub project = new ProjectStub();
			project.Id = Value<Guid>(row, "ID");
			project.IsNew = false;
			project.ProjectName = Value<string>(row, "PROJECT");
			project.ProjectDescription = Value<string>(row, "DESCRIPTION");
			project.IsProjectDeleted = Value<bool>(row, "DELETED");
			project.StartDate = Value<DateTime>(row, "STARTDATE");
			project.EndDate = Value<DateTime>(row, "ENDDATE");
			project.Currency = Value<string>(row, "CURRENCY_STR");
			project.PricePerHour = Value<double>(row, "PRICE_PER_HOUR");
			project.Vat = Value<double>(row, "VAT");
			project.TextColor = Value<long>(row, "COLOR");
			project.BackgroundColor = Value<long>(row, "BACK_COLOR");
			project.Created = Value<DateTime>(row, "CREATED");
			project.CreatedBy = Value<Guid>(row, "CREATED_BY");
			project.LastUpdate = Value<DateTime>(row, "LASTUPDATE");
			project.LastUpdateBy = Value<Guid>(row, "LASTUPDATE_BY");
			List<ITask> tasks = new List<ITask>();
			// One query per project, so a list of n projects costs n + 1 queries; tasks come
			// sorted by description.
			foreach (DataRow taskRow in Query(connection, "SELECT t.ID, t.DESCRIPTION FROM TP_TASKS t INNER JOIN TP_PROJECTS_TASKLIST l ON l.PROPERTY = t.ID WHERE l.PARENTOBJECT = @p01 ORDER BY t.DESCRIPTION", project.Id).Rows)
			{
				TaskStub task = new TaskStub();
				task.Id = Value<Guid>(taskRow, "ID");
				task.IsNew = false;
				task.Description = Value<string>(taskRow, "DESCRIPTION");
				tasks.Add(task);
			}
			((IProject)project).TaskList = tasks;
			return project;
		}

		/// <summary>Every project, deleted and ended ones too; by name.</summary>
		public List<IProject> SearchProjects(ITellaLinConnection connection, IProjectSearch projectSearch)
		{
			List<IProject> projects = new List<IProject>();
			foreach (DataRow row in Query(connection, "SELECT " + Columns + " FROM TP_PROJECTS ORDER BY PROJECT").Rows)
				projects.Add(this.ToProject(connection, row));
			return projects;
		}

		/// <summary>Marks the project deleted; its entries keep it.</summary>
		public void DeleteProject(ITellaLinConnection connection, Guid projectId)
		{
			// Only flags the row: SearchActiveProjects skips it, but LoadProject, SearchProjects,
			// GetProjectName and the last-used lookups still return it.
			Run(connection, "UPDATE TP_PROJECTS SET DELETED = @p01, LASTUPDATE = @p02, LASTUPDATE_BY = @p03 WHERE ID = @p04", true, DateTime.Now, connection.CurrentUserId, projectId);
		}

		/// <summary>The project's name; null when none has the id.</summary>
		public string GetProjectName(ITellaLinConnection connection, Guid projectId)
		{
			DataTable table = Query(connection, "SELECT PROJECT FROM TP_PROJECTS WHERE ID = @p01", projectId);
			return table.Rows.Count > 0 ? Value<string>(table.Rows[0], "PROJECT") : null;
		}

		/// <summary>Stores a new project with the fields and tasks of the project under the new name; returns its id.</summary>
		public Guid CopyProject(ITellaLinConnection connection, Guid projectId, string copiedProjectName)
		{
			IProject copy = this.LoadProject(connection, projectId);
			copy.Id = Guid.NewGuid();
			copy.IsNew = true;
			copy.ProjectName = copiedProjectName;
			// ToProject builds every task as a TaskStub, so the cast holds; new ids are needed
			// because SaveProject inserts each task under its id, and the original's tasks keep
			// theirs.
			foreach (ITask task in copy.TaskList)
				((TaskStub)task).Id = Guid.NewGuid();
			// The new id is not stored yet, so SaveProject inserts the row and sets Created to now
			// rather than the original's time.
			return this.SaveProject(connection, copy).Id;
		}

		#region Members nothing says what they hold

		public Guid GetDefaultProjectId(ITellaLinConnection connection)
		{
			// Every call throws, passing the method name and the connection's string.
			throw new MethodNotAvailableException("GetDefaultProjectId", "Connection", connection.ConnectionString);
		}

		#endregion
	}
}
