using System;
using System.Collections.Generic;
using TellaLin.Dao.Core;

namespace TellaLin.Dao.Projects
{
	/// <summary>
	/// A task of a project.
	/// </summary>
	public interface ITask
	{
		/// <summary>What the task is, as listed for the user.</summary>
		string Description { get; set; }
	}

	/// <summary>
	/// A task of a project, as the services hand it on.
	/// </summary>
	[Serializable]
	public class TaskStub : EntityStub, ITask
	{
		/// <summary>What the task is, as listed for the user.</summary>
		public string Description { get; set; }
	}

	/// <summary>
	/// A project that time is logged for.
	/// </summary>
	public interface IProject : IAuditEntity
	{
		Guid ProjectId { get; set; }
		string Currency { get; set; }
		double PricePerHour { get; set; }
		/// <summary>The VAT as a percentage (19 for 19 %).</summary>
		double Vat { get; set; }
		long TextColor { get; set; }
		long BackgroundColor { get; set; }
		string ProjectName { get; set; }
		string ProjectDescription { get; set; }
		bool IsProjectDeleted { get; set; }
		/// <summary>True when the project runs only from its start to its end date.</summary>
		bool IsProjectTimeLimited { get; }
		DateTime StartDate { get; set; }
		DateTime EndDate { get; set; }
		List<ITask> TaskList { get; set; }
	}

	/// <summary>
	/// A project, as the services hand it on.
	/// </summary>
	[Serializable]
	public class ProjectStub : EntityStub, IProject
	{
		private List<ITask> taskList = new List<ITask>();

		/// <summary>The project's id, the same as <see cref="EntityStub.Id"/>.</summary>
		public Guid ProjectId
		{
			get { return this.Id; }
			set { this.Id = value; }
		}
		public string Currency { get; set; }
		public double PricePerHour { get; set; }
		public double Vat { get; set; }
		public long TextColor { get; set; }
		public long BackgroundColor { get; set; }
		public string ProjectName { get; set; }
		public string ProjectDescription { get; set; }
		public bool IsProjectDeleted { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }

		/// <summary>True when a start or an end date is set.</summary>
		public bool IsProjectTimeLimited
		{
			get { return this.StartDate != DateTime.MinValue || this.EndDate != DateTime.MinValue; }
		}

		List<ITask> IProject.TaskList
		{
			get { return this.taskList; }
			set { this.taskList = value; }
		}

		/// <summary>The project's tasks as they cross the web: the list of IProject.TaskList.</summary>
		public TaskStub[] Tasks
		{
			get { return this.taskList == null ? null : this.taskList.ConvertAll(delegate(ITask task) { return (TaskStub)task; }).ToArray(); }
			set { this.taskList = value == null ? new List<ITask>() : new List<ITask>(value); }
		}
	}

	/// <summary>
	/// What projects are searched by.
	/// </summary>
	public interface IProjectSearch
	{
	}

	/// <summary>
	/// What projects are searched by, as the services hand it on.
	/// </summary>
	[Serializable]
	public class ProjectSearchStub : EntityStub, IProjectSearch
	{
	}

	/// <summary>
	/// A project and task that a user logged time for lately.
	/// </summary>
	public interface ILastUsedProject
	{
		Guid ProjectId { get; }
		string ProjectName { get; }
		string TaskDescription { get; }
	}

	/// <summary>
	/// A project and task used lately, as the services hand it on.
	/// </summary>
	[Serializable]
	public class LastUsedProjectStub : EntityStub, ILastUsedProject
	{
		public Guid ProjectId { get; set; }
		public string ProjectName { get; set; }
		public string TaskDescription { get; set; }
	}
}
