using System;
using TellaLin.Dao;
using TellaLin.Facade;
using TellaLin.Xtras;

namespace CreateDatabaseExample
{
	/// <summary>
	/// Starts like every program of the client (TellaLinHelper.StartApplication) and runs the
	/// create-database wizard; prints the database kept.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.NoPrincipal);
			TellaLinHelper.StartApplication(delegate
			{
				ITellaLinConnection connection = TellaLinHelper.CreateNewConnection(null, Factory.DatabaseProvider.CreateConnection());
				Console.WriteLine(connection.IsEmpty ? "No database was created." : "Database created: " + connection.ConnectionString);
			});
		}
	}
}
