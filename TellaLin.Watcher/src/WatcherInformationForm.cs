using System;
using System.Drawing;
using System.Windows.Forms;

namespace TellaLin.Watcher
{
	/// <summary>
	/// The small information window of the Watcher: a header and the text of what is logged,
	/// at the lower right of the screen. It can be dragged while it is not fixed; fixed, it
	/// stays where it is and on top of the other windows.
	/// </summary>
	public class WatcherInformationForm : Form
	{
		private readonly Label lblHeader = new Label();
		private readonly Label lblInfo = new Label();
		private bool isWindowFixed;
		private Point dragStart;

		/// <summary>Creates the window.</summary>
		public WatcherInformationForm()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.BackColor = Color.FromArgb(255, 255, 231);
			this.ClientSize = new Size(240, 70);
			Rectangle screen = Screen.PrimaryScreen.WorkingArea;
			this.Location = new Point(screen.Right - this.Width - 8, screen.Bottom - this.Height - 8);
			this.lblHeader.Font = new Font(this.Font, FontStyle.Bold);
			this.lblHeader.SetBounds(6, 4, 228, 18);
			this.lblInfo.SetBounds(6, 24, 228, 44);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.lblInfo);
			foreach (Control control in new Control[] { this, this.lblHeader, this.lblInfo })
			{
				control.MouseDown += this.OnDragStart;
				control.MouseMove += this.OnDrag;
			}
		}

		/// <summary>The header: the project or state logged.</summary>
		public string Header
		{
			get { return this.lblHeader.Text; }
			set { this.lblHeader.Text = value; }
		}

		/// <summary>The text: the time logged and the task.</summary>
		public string Info
		{
			get { return this.lblInfo.Text; }
			set { this.lblInfo.Text = value; }
		}

		/// <summary>True while the window is fixed.</summary>
		public bool IsWindowFixed
		{
			get { return this.isWindowFixed; }
		}

		/// <summary>Fixes the window, or frees it again.</summary>
		public void SwitchWindowFixing()
		{
			this.isWindowFixed = !this.isWindowFixed;
			this.TopMost = this.isWindowFixed;
		}

		/// <summary>Handles the window's pending events on the calling thread.</summary>
		public void DoEvents()
		{
			Application.DoEvents();
		}

		private void OnDragStart(object sender, MouseEventArgs e)
		{
			this.dragStart = Cursor.Position;
		}

		private void OnDrag(object sender, MouseEventArgs e)
		{
			if (this.isWindowFixed || e.Button != MouseButtons.Left)
				return;
			Point now = Cursor.Position;
			this.Location = new Point(this.Left + now.X - this.dragStart.X, this.Top + now.Y - this.dragStart.Y);
			this.dragStart = now;
		}
	}
}
