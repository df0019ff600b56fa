/*
 * Shows a borderless, top-most greeting dialog after logon. It asks the user to choose a project
 * and to name a task. Initialize loads the user, sets up the project selection control and binds
 * the task combo to that control's tasks. OnLoad then builds the greeting from the loaded user and
 * writes in any preset task text. OK closes the dialog only once a project is chosen, copying it
 * into SelectedProject, while Cancel clears it.
 */
using System;
using System.Windows.Forms;
using TellaLin.Business;
using TellaLin.CommonDialogs.Core;
using TellaLin.Dao;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Utils;
using TellaLin.Watcher.Properties;

namespace TellaLin.Watcher.Dialogs
{
	/// <exclude/>
	public class AfterLogonDialog : MoveableTellaLinForm
	{
		/// <summary>
		/// Members are looked up by name through ToString() in Reader.GetRegisteredString, so
		/// renaming one changes the resource key and the numbers play no part.
		/// </summary>
		private enum Resource
		{
			GoodMorning = 0,
			GoodAfternoon = 1,
			GoodEvening = 2,
			NoProjectSelected = 3
		}

		private IUser user;
		private IProject selectedProject;
		/// <summary>
		/// Kept from Initialize until OnLoad writes it into the task combo; null or empty leaves
		/// the combo as bound.
		/// </summary>
		private string taskPreSelection;

		private System.Windows.Forms.Label lblWelcome;
		private System.Windows.Forms.Label lblWhichTask;
		private System.Windows.Forms.Label lblProject;
		private System.Windows.Forms.Label lblTask;
		private System.Windows.Forms.ComboBox cboTasks;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;
		private CommonDialogs.ProjectSelectionControl projectSelection;

		/// <exclude/>
		public IUser User
		{
			get { return user; }
		}

		/// <exclude/>
		public IProject SelectedProject
		{
			get { return selectedProject; }
		}

		/// <exclude/>
		public string TaskDescription
		{
			// Returns whatever the combo shows, whether picked from the bound list or typed
			// freely.
			get { return this.cboTasks.Text; }
		}


		/// <exclude/>
		public void Initialize(ITellaLinConnection connectionParameter, System.Guid userParameter, System.Guid projectPreSelection, string task)
		{
			this.Connection = connectionParameter;

			user = Factory.UserService.LoadUser(connectionParameter, userParameter);

			// Must run before the binding below, which reads the control's TaskBinding.
			this.projectSelection.Initialize(this.Connection, user, projectPreSelection, false);

			this.cboTasks.DataSource = this.projectSelection.TaskBinding;
			this.cboTasks.DisplayMember = "Description";

			this.taskPreSelection = task;
		}

		/// <exclude/>
		public AfterLogonDialog()
		{
			InitializeComponent();
		}

		private void OnOk(object sender, System.EventArgs e)
		{
			try
			{
				this.DialogResult = DialogResult.None; // important for the ShowDialog method

				// With no project, DialogResult stays None, so the dialog stays open after the
				// message.
				if (this.projectSelection.SelectedProject == null)
				{
					MessageBox.Show(this, this.Reader.GetRegisteredString(this, Resource.NoProjectSelected.ToString()), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{						
					this.DialogResult = DialogResult.OK;
					// Set only on a successful OK, so SelectedProject stays null for any other way
					// of closing.
					selectedProject = this.projectSelection.SelectedProject;
					this.Close();
				}
			}
			catch (Exception exception)
			{
				ApplicationHelper.ShowException(this, null, exception);
			}
		}

		private void OnCancel(object sender, System.EventArgs e)
		{
			try
			{
				this.DialogResult = DialogResult.Cancel;
				selectedProject = null;
				this.Close();
			}
			catch (Exception exception)
			{
				ApplicationHelper.ShowException(this, null, exception);
			}
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			try
			{
				// Hour 11 gives the morning text, hours 12 to 17 the afternoon text, and 18 to 23
				// the evening text.
				int hour = System.DateTime.Now.Hour;
				if (hour < 12)
				{
					this.lblWelcome.Text = this.Reader.GetRegisteredString(this, Resource.GoodMorning.ToString());
				}
				else if (hour < 18)
				{
					this.lblWelcome.Text = this.Reader.GetRegisteredString(this, Resource.GoodAfternoon.ToString());
				}
				else 
				{
					this.lblWelcome.Text = this.Reader.GetRegisteredString(this, Resource.GoodEvening.ToString());
				}

				// Appends a space, the user name and a comma to the greeting.
				this.lblWelcome.Text += " " + this.User.UserName + ",";

				if (!string.IsNullOrEmpty(taskPreSelection))
				{
					this.cboTasks.Text = taskPreSelection;
				}

				this.projectSelection.Focus();
			}
			catch (Exception exception)
			{
				ApplicationHelper.ShowException(this, null, exception);
			}
		}


		#region Windows-Forms-Designer

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AfterLogonDialog));
			this.lblWelcome = new System.Windows.Forms.Label();
			this.lblWhichTask = new System.Windows.Forms.Label();
			this.lblProject = new System.Windows.Forms.Label();
			this.lblTask = new System.Windows.Forms.Label();
			this.cboTasks = new System.Windows.Forms.ComboBox();
			this.lblComment = new System.Windows.Forms.Label();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.projectSelection = new TellaLin.CommonDialogs.ProjectSelectionControl();
			this.SuspendLayout();
			// 
			// lblWelcome
			// 
			this.lblWelcome.AutoSize = true;
			this.lblWelcome.BackColor = System.Drawing.Color.Transparent;
			this.lblWelcome.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWelcome.Location = new System.Drawing.Point(8, 32);
			this.lblWelcome.Name = "lblWelcome";
			this.lblWelcome.Size = new System.Drawing.Size(0, 19);
			this.lblWelcome.TabIndex = 0;
			// 
			// lblWhichTask
			// 
			this.lblWhichTask.AutoSize = true;
			this.lblWhichTask.BackColor = System.Drawing.Color.Transparent;
			this.lblWhichTask.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWhichTask.Location = new System.Drawing.Point(8, 56);
			this.lblWhichTask.Name = "lblWhichTask";
			this.lblWhichTask.Size = new System.Drawing.Size(214, 15);
			this.lblWhichTask.TabIndex = 1;
			this.lblWhichTask.Text = "With which task do you want to begin?";
			// 
			// lblProject
			// 
			this.lblProject.BackColor = System.Drawing.Color.Transparent;
			this.lblProject.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProject.Location = new System.Drawing.Point(16, 78);
			this.lblProject.Name = "lblProject";
			this.lblProject.Size = new System.Drawing.Size(82, 24);
			this.lblProject.TabIndex = 2;
			this.lblProject.Text = "Project-ID:";
			this.lblProject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTask
			// 
			this.lblTask.BackColor = System.Drawing.Color.Transparent;
			this.lblTask.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTask.Location = new System.Drawing.Point(16, 104);
			this.lblTask.Name = "lblTask";
			this.lblTask.Size = new System.Drawing.Size(82, 24);
			this.lblTask.TabIndex = 3;
			this.lblTask.Text = "Task-ID:";
			this.lblTask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboTasks
			// 
			this.cboTasks.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.cboTasks.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboTasks.Location = new System.Drawing.Point(104, 104);
			this.cboTasks.Name = "cboTasks";
			this.cboTasks.Size = new System.Drawing.Size(237, 21);
			this.cboTasks.TabIndex = 5;
			// 
			// lblComment
			// 
			this.lblComment.BackColor = System.Drawing.Color.Transparent;
			this.lblComment.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComment.Location = new System.Drawing.Point(8, 136);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(232, 48);
			this.lblComment.TabIndex = 6;
			this.lblComment.Text = "Please choose a project from the list, or enter your own project name…";
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(264, 137);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(96, 23);
			this.cmdOk.TabIndex = 7;
			this.cmdOk.Text = "&Ok";
			this.cmdOk.Click += new System.EventHandler(this.OnOk);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(264, 161);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(96, 23);
			this.cmdCancel.TabIndex = 8;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// projectSelection
			// 
			this.projectSelection.BackColor = System.Drawing.Color.Transparent;
			this.projectSelection.Location = new System.Drawing.Point(76, 76);
			this.projectSelection.Name = "projectSelection";
			this.projectSelection.Size = new System.Drawing.Size(292, 35);
			this.projectSelection.TabIndex = 9;
			// 
			// AfterLogonDialog
			// 
			this.AcceptButton = this.cmdOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackgroundImage = global::TellaLin.Watcher.Properties.Resources.timewatcher;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(380, 200);
			this.Controls.Add(this.cboTasks);
			this.Controls.Add(this.projectSelection);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.lblComment);
			this.Controls.Add(this.lblTask);
			this.Controls.Add(this.lblProject);
			this.Controls.Add(this.lblWhichTask);
			this.Controls.Add(this.lblWelcome);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AfterLogonDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "AfterLogonDialog";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
