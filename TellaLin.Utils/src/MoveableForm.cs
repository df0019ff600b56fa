using System;
using System.ComponentModel;
using System.Windows.Forms;
using TellaLin.Locale;

namespace TellaLin.Utils
{
	/// <summary>
	/// A form that can be moved by dragging its client area.
	/// </summary>
	public class MoveableForm : LocalizedForm
	{
		protected const int WM_NCHITTEST = 132;
		protected const int HTCLIENT = 1;
		protected const int HTCAPTION = 2;

		private System.ComponentModel.IContainer components;

		#region ctor
		public MoveableForm()
		{
			InitializeComponent();
		}

		public MoveableForm(string localizationSourceParameter) : base(localizationSourceParameter)
		{
			InitializeComponent();
		}
		#endregion

		#region Overridable Methods
		/// <summary>
		/// This method capsulate the base message handling and extend it by WM_NCHITTEST.
		/// </summary>
		/// <param name="message">The incoming Message structure.</param>
		protected override void WndProc(ref Message message)
		{
			// Let the base class process message first
			base.WndProc (ref message);
			// This check runs after the base call because Result only holds the default hit-test
			// code once base processing has set it.
			if (message.Msg == WM_NCHITTEST)
			{
                // Only plain client hits are replaced, so border hits keep their codes and
                // resizing still works.
                if ((int)message.Result == HTCLIENT)
                {
                    // Reporting a caption hit makes Windows move the window when the client area
                    // is dragged.
                    message.Result = (IntPtr)HTCAPTION;
                }
			}
		}
		#endregion
		
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Designer Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// MoveableForm
			// 
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
