using System;
using System.Collections.Generic;
using TellaLin.Dao;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Settings;
using TellaLin.Facade;
using TellaLin.Xtras;

namespace CreateDatabaseExample
{
	/// <summary>
	/// Starts like every program of the client (TellaLinHelper.StartApplication) and runs the
	/// create-database wizard; prints the database kept. Then it does what the main client does
	/// for a new database: it stores the projects named on the command line ("Project/Task"
	/// gives the project that task; repeat the project for more tasks) and, with "/instant",
	/// project settings that allow creating a project by typing its name.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.NoPrincipal);
			TellaLinHelper.StartApplication(delegate
			{
				ITellaLinConnection connection = TellaLinHelper.CreateNewConnection(null, Factory.DatabaseProvider.CreateConnection());
				Console.WriteLine(connection.IsEmpty ? "No database was created." : "Database created: " + connection.ConnectionString);
				if (connection.IsEmpty)
					return;

				List<IProject> projects = new List<IProject>();
				foreach (string argument in args)
				{
					if (argument == "/instant")
					{
						ITpProjectSettings settings = Factory.ConfigurationProvider.LoadTpProjectSettings(connection);
						settings.InstantProjectCreation = true;
						Factory.ConfigurationProvider.SaveTpProjectSettings(connection, settings);
						Console.WriteLine("Project settings stored: instant project creation allowed");
						continue;
					}
					string[] parts = argument.Split(new char[] { '/' }, 2);
					IProject project = projects.Find(delegate(IProject p) { return p.ProjectName == parts[0]; });
					if (project == null)
					{
						project = Factory.ProjectService.CreateProject(connection);
						project.ProjectName = parts[0];
						projects.Add(project);
					}
					if (parts.Length > 1)
					{
						TaskStub task = new TaskStub();
						task.Description = parts[1];
						project.TaskList.Add(task);
					}
				}
				foreach (IProject project in projects)
				{
					Factory.ProjectService.SaveProject(connection, project);
					Console.WriteLine("Project stored: " + project.ProjectName + (project.TaskList.Count > 0 ? " (tasks: " + string.Join(", ", project.TaskList.ConvertAll(t => t.Description).ToArray()) + ")" : ""));
				}
			});
		}
	}
}
