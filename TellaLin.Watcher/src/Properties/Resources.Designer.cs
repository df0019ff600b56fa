namespace TellaLin.Watcher.Properties
{
	using System.Drawing;
	using System.Resources;

	/// <summary>
	/// The Watcher's art (Properties/Resources.resx), by name.
	/// </summary>
	internal class Resources
	{
		private static readonly ResourceManager resourceManager = new ResourceManager("TellaLin.Watcher.Properties.Resources", typeof(Resources).Assembly);

		/// <summary>The tray icon while nothing is logged.</summary>
		internal static Icon TpDeactivated
		{
			get { return (Icon)resourceManager.GetObject("TpDeactivated"); }
		}

		/// <summary>The tray icon while work time is logged.</summary>
		internal static Icon TpActivated
		{
			get { return (Icon)resourceManager.GetObject("TpActivated"); }
		}

		/// <summary>The tray icon during a break.</summary>
		internal static Icon TpBreak
		{
			get { return (Icon)resourceManager.GetObject("TpBreak"); }
		}

		/// <summary>The background of the project dialogs.</summary>
		internal static Bitmap timewatcher
		{
			get { return (Bitmap)resourceManager.GetObject("timewatcher"); }
		}

		/// <summary>The background of the break dialog.</summary>
		internal static Bitmap tellalin
		{
			get { return (Bitmap)resourceManager.GetObject("tellalin"); }
		}
	}
}
