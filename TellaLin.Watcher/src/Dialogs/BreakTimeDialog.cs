/*
 * Shows a borderless, centered break screen with no control box; its single button closes the
 * form, which ends the break from the user's side.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TellaLin.CommonDialogs.Core;
using TellaLin.Watcher.Properties;

namespace TellaLin.Watcher.Dialogs
{
	/// <exclude/>
	public class BreakTimeDialog : MoveableTellaLinForm
	{
		private System.Windows.Forms.Button cmdEndBreak;

		/// <exclude/>
		public BreakTimeDialog()
		{
			InitializeComponent();
		}

		private void OnEndBreak(object sender, EventArgs e)
		{
			Close();
		}


		#region Windows-Forms-Designer

		private IContainer components = null;

		/// <summary>
		/// Disposes the designer component container only on explicit disposal, then defers to the
		/// base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.cmdEndBreak = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cmdEndBreak
			// 
			this.cmdEndBreak.Location = new System.Drawing.Point(230, 132);
			this.cmdEndBreak.Name = "cmdEndBreak";
			this.cmdEndBreak.Size = new System.Drawing.Size(138, 38);
			this.cmdEndBreak.TabIndex = 0;
			this.cmdEndBreak.Text = "End your break";
			this.cmdEndBreak.UseVisualStyleBackColor = true;
			this.cmdEndBreak.Click += new System.EventHandler(this.OnEndBreak);
			// 
			// BreakTimeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = global::TellaLin.Watcher.Properties.Resources.tellalin;
			this.ClientSize = new System.Drawing.Size(380, 200);
			this.ControlBox = false;
			this.Controls.Add(this.cmdEndBreak);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "BreakTimeDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Break Time Dialog";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
