using System;
using System.Runtime.InteropServices;
using System.Threading;
using TellaLin.Facade;

namespace TellaLin.Watcher.Threads
{
	/// <summary>
	/// Whether the screen saver turned on or off.
	/// </summary>
	public enum ScreenSaverState
	{
		ScreenSaverActivated,
		ScreenSaverDisabled
	}

	/// <summary>
	/// Told when the screen saver turns on or off.
	/// </summary>
	public delegate void ScreenSaverStateChanged(ScreenSaverState state);

	/// <summary>
	/// Watches the X screen saver (through the X screen saver extension, libXss) every two
	/// seconds and reports each time it turns on or off. Where the display or the extension
	/// cannot be reached, the thread logs it and ends.
	/// </summary>
	public class ScreenSaverThread
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct XScreenSaverInfo
		{
			public IntPtr Window;
			public int State;
			public int Kind;
			public UIntPtr TilOrSince;
			public UIntPtr Idle;
			public UIntPtr EventMask;
		}

		private const int ScreenSaverOn = 1;

		[DllImport("libX11.so.6")]
		private static extern IntPtr XOpenDisplay(string name);
		[DllImport("libX11.so.6")]
		private static extern IntPtr XDefaultRootWindow(IntPtr display);
		[DllImport("libX11.so.6")]
		private static extern int XCloseDisplay(IntPtr display);
		[DllImport("libXss.so.1")]
		private static extern int XScreenSaverQueryInfo(IntPtr display, IntPtr drawable, ref XScreenSaverInfo info);

		private readonly ScreenSaverStateChanged onChange;
		private readonly ManualResetEvent cancel = new ManualResetEvent(false);

		/// <summary>Starts watching.</summary>
		public ScreenSaverThread(ScreenSaverStateChanged onChange)
		{
			this.onChange = onChange;
			Thread thread = new Thread(this.Run);
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>Ends watching.</summary>
		public void Cancel()
		{
			this.cancel.Set();
		}

		private void Run()
		{
			IntPtr display = IntPtr.Zero;
			try
			{
				display = XOpenDisplay(null);
				if (display == IntPtr.Zero)
					throw new InvalidOperationException("No X display to watch the screen saver on.");
				bool on = false;
				do
				{
					XScreenSaverInfo info = new XScreenSaverInfo();
					if (XScreenSaverQueryInfo(display, XDefaultRootWindow(display), ref info) == 0)
						throw new InvalidOperationException("The X display has no screen saver extension.");
					bool nowOn = info.State == ScreenSaverOn;
					if (nowOn != on)
					{
						on = nowOn;
						this.onChange(on ? ScreenSaverState.ScreenSaverActivated : ScreenSaverState.ScreenSaverDisabled);
					}
				}
				while (!this.cancel.WaitOne(2000));
			}
			catch (Exception e)
			{
				Factory.TechLogService.LogWarning(this.GetType(), "Screen saver not watched:", e.Message);
			}
			finally
			{
				if (display != IntPtr.Zero)
					XCloseDisplay(display);
			}
		}
	}
}
