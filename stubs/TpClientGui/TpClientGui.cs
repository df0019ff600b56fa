// Stand-in for the suite's main client (TpClientGui.exe), which the Watcher's "Start TellaLin"
// starts: it only shows the arguments it was started with.
using System;
using System.Windows.Forms;

namespace TpClientGui
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			MessageBox.Show("TellaLin client started with: " + (args.Length == 0 ? "(no arguments)" : string.Join(" ", args)), "TpClientGui");
		}
	}
}
