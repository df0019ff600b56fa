using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TellaLin.Business;
using TellaLin.Dao;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Users;
using TellaLin.Facade;

namespace TellaLin.CommonDialogs
{
	/// <summary>
	/// Lets the user pick one of the active projects, or type the name of a new one: where
	/// instant creation is allowed (the flag given, full access rights and the project settings),
	/// a typed name that no project has is created as a project; otherwise there is no selection.
	/// </summary>
	public class ProjectSelectionControl : UserControl
	{
		private readonly ComboBox cboProjects = new ComboBox();
		private readonly BindingSource tasks = new BindingSource();
		private ITellaLinConnection connection;
		private bool allowInstantProjects;

		/// <summary>Creates the control.</summary>
		public ProjectSelectionControl()
		{
			this.cboProjects.Dock = DockStyle.Fill;
			this.cboProjects.DisplayMember = "ProjectName";
			this.cboProjects.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.cboProjects.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.cboProjects.SelectedIndexChanged += delegate { this.ShowTasks(); };
			this.Controls.Add(this.cboProjects);
			this.Height = this.cboProjects.Height;
			this.tasks.DataSource = new List<ITask>();
		}

		/// <summary>Lists the active projects, preselects the given one and tells whether a typed name may become a project.</summary>
		public void Initialize(ITellaLinConnection connection, IUser user, Guid projectPreSelection, bool allowInstantProjects)
		{
			this.connection = connection;
			this.allowInstantProjects = allowInstantProjects && user != null
				&& new UserRightsWrapper(user.Rights).HasTheRightToFullAccess
				&& Factory.ConfigurationProvider.LoadTpProjectSettings(connection).InstantProjectCreation;
			this.cboProjects.Items.Clear();
			foreach (IProject project in Factory.ProjectService.SearchActiveProjects(connection, new ProjectSearchStub()))
			{
				this.cboProjects.Items.Add(project);
				if (project.Id == projectPreSelection)
					this.cboProjects.SelectedItem = project;
			}
			this.ShowTasks();
		}

		/// <summary>The tasks of the selected project, for a combo box showing their Description.</summary>
		public object TaskBinding
		{
			get { return this.tasks; }
		}

		/// <summary>The name shown or typed.</summary>
		public override string Text
		{
			get { return this.cboProjects.Text; }
			set { this.cboProjects.Text = value; }
		}

		/// <summary>
		/// The project picked or named; a typed new name becomes a project where that is allowed.
		/// Null when there is none.
		/// </summary>
		public IProject SelectedProject
		{
			get
			{
				string name = this.cboProjects.Text.Trim();
				foreach (IProject project in this.cboProjects.Items)
				{
					if (string.Equals(project.ProjectName, name, StringComparison.CurrentCultureIgnoreCase))
						return project;
				}
				if (name.Length == 0 || !this.allowInstantProjects)
					return null;
				IProject created = Factory.ProjectService.CreateProject(this.connection);
				created.ProjectName = name;
				created = Factory.ProjectService.SaveProject(this.connection, created);
				this.cboProjects.Items.Add(created);
				this.cboProjects.SelectedItem = created;
				return created;
			}
		}

		private void ShowTasks()
		{
			IProject project = this.cboProjects.SelectedItem as IProject;
			this.tasks.DataSource = project != null && project.TaskList != null ? project.TaskList : new List<ITask>();
		}
	}
}
