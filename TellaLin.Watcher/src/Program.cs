using System;
using System.Windows.Forms;
using TellaLin.Xtras;

namespace TellaLin.Watcher
{
	/// <summary>
	/// Starts the Watcher: the tray program that logs work and break time.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			// Mono fixes a default principal at the first read of Thread.CurrentPrincipal unless
			// there is none by policy; TellaLinHelper then sets the TellaLin principal itself.
			AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.NoPrincipal);
			TellaLinHelper.StartApplication(delegate
			{
				using (WatcherNotification watcher = new WatcherNotification())
				{
					watcher.ParseParameters(args);
					watcher.InitialLoad();
					watcher.FirstStart();
					if (watcher.Connection == null || watcher.Connection.IsEmpty)
						return; // no database was chosen: nothing to log on
					watcher.Visible = true;
					Application.Run();
				}
			});
		}
	}
}
