using System;
using System.Windows.Forms;
using TellaLin.Dao;
using TellaLin.Dao.Licensing;
using TellaLin.Utils;

namespace AppLabelExample
{
	/// <summary>
	/// Prints the title ApplicationHelper gives a form for licensing states, the build of
	/// uipAppSettings and a connection.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			TellaLinConnection connection = new TellaLinConnection();
			connection.ConnectionString = "/home/anna/times.db";
			using (Form form = new Form())
			{
				foreach (LicensingState state in new[] { LicensingState.Valid, LicensingState.Demo, LicensingState.CentralExpired })
				{
					ApplicationHelper.SetApplicationLabel(form, connection, state);
					Console.WriteLine(form.Text);
				}
				ApplicationHelper.SetApplicationLabel(form, null, LicensingState.Trial);
				Console.WriteLine(form.Text);
			}
		}
	}
}
