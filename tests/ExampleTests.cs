/*
 * Runs the CtrlState example program under mono once per role and compares the enabled and visible
 * state it prints for each button, so the example's output format is part of the test.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace TellaLin.Tests
{
	public class CtrlStateExampleTests
	{
		/// <summary>The states the example prints for the role (the extender reads uiStates.config from the entry assembly).</summary>
		static string States(string role)
		{
			// The program is looked up beside the test assembly first, then relative to the
			// working directory if that file is missing.
			string example = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CtrlStateExampleTests).Assembly.Location), "../../../examples/CtrlState/bin/Debug/CtrlStateExample.exe"));
			if (!File.Exists(example))
				example = Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), "../../../examples/CtrlState/bin/Debug/CtrlStateExample.exe"));
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + example + "\" /print " + role);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				// Carriage returns are dropped so the expected strings can use plain newlines.
				return output.Replace("\r", "");
			}
		}

		[Fact]
		public void RefreshAppliesStateThenRolesThenCheckThenVisibilityMethods()
		{
			Assert.Equal(
				"cmdLocked enabled=False visible=True\ncmdAdmin enabled=False visible=True\ncmdSave enabled=False visible=True\ncmdExport enabled=True visible=False\n",
				States("View"));
			Assert.Equal(
				"cmdLocked enabled=False visible=True\ncmdAdmin enabled=True visible=True\ncmdSave enabled=False visible=True\ncmdExport enabled=True visible=False\n",
				States("Admin"));
		}
	}
}
