/*
 * Lets a logged-on user switch project and task, take or end a break, or stop working. The data
 * constructor loads the user and their active time entry, then preselects that entry's project and
 * binds the task combo to the selection control's tasks. OnLoad copies the entry's description
 * into the combo and shows either the break or the go-on button, depending on the logging state.
 * Each closing button except Cancel sets DialogResult.OK and records a SubResult naming the chosen
 * action, so callers must read SubResult as well as DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TellaLin.Business;
using TellaLin.CommonDialogs.Core;
using TellaLin.Dao;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Enums;
using TellaLin.Dao.Users;
using TellaLin.Dao.TimeEntries;
using TellaLin.Utils;
using TellaLin.Facade;
using TellaLin.Watcher.Properties;
using TellaLin.Dao.Settings;

namespace TellaLin.Watcher.Dialogs
{
	/// <exclude/>
	public class ChangeProjectDialog : MoveableTellaLinForm
	{
		/// <exclude/>
		public enum SubResultEnum
		{
			/// <exclude/>
			Undefined = 0,
			/// <exclude/>
			WorkTimeLogging = 1,
			/// <exclude/>
			TakeABreak = 2,
			/// <exclude/>
			GoOn = 3,
			/// <exclude/>
			StopWorking = 4
		}

		/// <summary>
		/// The member name is the resource key passed to Reader.GetRegisteredString.
		/// </summary>
		private enum Resource
		{
			NoProjectSelected = 0
		}

		/// <summary>
		/// Chooses the focus in OnLoad: true focuses the OK button, false the project selection
		/// control.
		/// </summary>
		private bool automaticShowUp;
		private readonly IUser user;
		/// <summary>
		/// Null when the user has no active entry; the project preselection then gets Guid.Empty
		/// and the task text is left unchanged.
		/// </summary>
		private readonly IActiveTimeEntry activeTimeEntry;
		/// <summary>
		/// Stays Undefined until OK, break, go-on or stop closes the dialog; Cancel leaves it as it
		/// is.
		/// </summary>
		private SubResultEnum subResult;

		private System.Windows.Forms.Label lblWhichTask;
		private System.Windows.Forms.Label lblProjectId;
		private System.Windows.Forms.Label lblTask;
		private System.Windows.Forms.ComboBox cboTasks;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.Button cmdEndProject;
		private System.Windows.Forms.Button cmdBreak;
		private System.Windows.Forms.Button cmdGoOn;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;
		private CommonDialogs.ProjectSelectionControl projectSelection;

		#region Life cycle

		/// <exclude/>
		public ChangeProjectDialog()
		{
			// Builds the controls only; the connection, user and active entry stay unset and the
			// project selection control is not initialized.
			InitializeComponent();			
		}

		/// <exclude/>
		public ChangeProjectDialog(ITellaLinConnection connectionParameter, Guid userParameter)
		{			
			this.Connection = connectionParameter;
			user = Factory.UserService.LoadUser(this.Connection, userParameter);			
			// Uses user.Id, so LoadUser must return a user here.
			activeTimeEntry = Factory.TimeEntryLoggingService.LoadActiveTimeEntry(this.Connection, user.Id);

			// The controls are created here, so the calls on projectSelection and cboTasks must
			// come after this line.
			InitializeComponent();
			
			projectSelection.Initialize(this.Connection, user, activeTimeEntry == null ? Guid.Empty : activeTimeEntry.ProjectId, true);
			cboTasks.DataSource = projectSelection.TaskBinding;
			cboTasks.DisplayMember = "Description";
		}

		#endregion

		#region GUI Events

		private void OnOK(object sender, EventArgs e)
		{
			try
			{
				this.DialogResult = DialogResult.None; // important for the ShowDialog method

				// Only the OK path needs a project; with none the dialog stays open after the
				// message.
				if (projectSelection.SelectedProject == null)
				{
					MessageBox.Show(this, this.Reader.GetRegisteredString(this, Resource.NoProjectSelected.ToString()), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					this.DialogResult = DialogResult.OK;	
					// SelectedProject and TaskDescription read the controls at the time they are
					// called, so callers get the final choice.
					subResult = SubResultEnum.WorkTimeLogging;	
					this.Close();
				}
			}
			catch (Exception exception)
			{
				ApplicationHelper.ShowException(this, null, exception);
			}
		}

		private void OnCancel(object sender, EventArgs e)
		{
			try
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
			catch (Exception exception)
			{
				ApplicationHelper.ShowException(this, null, exception);
			}
		}

		private void OnTakeABreak(object sender, EventArgs e)
		{
			try
			{
				// Break, go-on and stop close the dialog without checking for a selected project.
				this.DialogResult = DialogResult.OK;
				subResult = SubResultEnum.TakeABreak;
				this.Close();
			}
			catch (Exception exception)
			{
				ApplicationHelper.ShowException(this, null, exception);
			}			
		}

		private void OnGoOn(object sender, EventArgs e)
		{
			try
			{
				this.DialogResult = DialogResult.OK;
				subResult = SubResultEnum.GoOn;
				this.Close();
			}
			catch (Exception exception)
			{
				ApplicationHelper.ShowException(this, null, exception);
			}			
		}

		private void OnStopWorking(object sender, EventArgs e)
		{ 
			try
			{
				this.DialogResult = DialogResult.OK;
				subResult = SubResultEnum.StopWorking;
				this.Close();
			}
			catch (Exception exception)
			{
				ApplicationHelper.ShowException(this, null, exception);
			}
		}

		#endregion

		#region Properties

		/// <exclude/>
		public bool AutomaticShowUp
		{
			get { return automaticShowUp; }
			set { automaticShowUp = value; }
		}

		/// <exclude/>
		public IUser User
		{
			get { return user; }
		}

		/// <exclude/>
		public IActiveTimeEntry ActiveTimeEntry
		{
			get { return activeTimeEntry; }
		}

		/// <exclude/>
		public IProject SelectedProject
		{
			get { return projectSelection.SelectedProject; }			
		}

		/// <exclude/>
		public string TaskDescription
		{
			get { return this.cboTasks.Text; }			
		}

		/// <exclude/>
		public SubResultEnum SubResult
		{
			get { return subResult; }
		}

		#endregion

		private void OnLoad(object sender, EventArgs e)
		{
			try
			{
				if (activeTimeEntry != null)
					cboTasks.Text = activeTimeEntry.Description;

				// Built from the user's rights, the stored project settings and the state of the
				// active entry; this method reads only the two visibility flags.
				ChangeProjectContext context = new ChangeProjectContext(user.Rights, Factory.ConfigurationProvider.LoadTpProjectSettings(this.Connection), Factory.TimeEntryLoggingService.GetTimeEntryLoggingState(activeTimeEntry));
				// Both buttons sit at the same spot and their flags test the same state against
				// different values, so at most one shows; in any other state neither does.
				cmdBreak.Visible = context.isVisibleTakeABreak;
				cmdGoOn.Visible = context.isVisibleGoOn;
				if (!this.AutomaticShowUp)
				{
					projectSelection.Focus();
				}
				else
				{					
					cmdOk.Focus();
				}
			}
			catch (Exception exception)
			{
				ApplicationHelper.ShowException(this, null, exception);
			}
		}


		#region Windows-Forms-Designer

		/// <exclude/>
		public class ChangeProjectContext : UserRightsWrapper
		{
			private readonly ITpProjectSettings projectSettings;
			private readonly TimeEntryLoggingState loggingState;

			/// <exclude/>
			public ChangeProjectContext(UserRights userRightsParameter, ITpProjectSettings projectSettingsParameter, TimeEntryLoggingState loggingStateParameter)
				: base(userRightsParameter)
			{
				projectSettings = projectSettingsParameter;
				loggingState = loggingStateParameter;
			}

			/// <exclude/>
			public bool AllowedToCreateInstantProjects
			{
				// True only when the user has full access and the project settings allow instant
				// project creation.
				get { return this.HasTheRightToFullAccess && projectSettings.InstantProjectCreation; }
			}

			/// <exclude/>
			public bool isVisibleTakeABreak
			{
				get { return this.loggingState == TimeEntryLoggingState.WorkTimeLogging; }
			}

			/// <exclude/>
			public bool isVisibleGoOn
			{
				get { return this.loggingState == TimeEntryLoggingState.BreakTimeLogging; }
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeProjectDialog));
			this.lblWhichTask = new System.Windows.Forms.Label();
			this.lblProjectId = new System.Windows.Forms.Label();
			this.lblTask = new System.Windows.Forms.Label();
			this.cboTasks = new System.Windows.Forms.ComboBox();
			this.lblComment = new System.Windows.Forms.Label();
			this.cmdEndProject = new System.Windows.Forms.Button();
			this.cmdBreak = new System.Windows.Forms.Button();
			this.cmdGoOn = new System.Windows.Forms.Button();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.projectSelection = new TellaLin.CommonDialogs.ProjectSelectionControl();
			this.SuspendLayout();
			// 
			// lblWhichTask
			// 
			this.lblWhichTask.AutoSize = true;
			this.lblWhichTask.BackColor = System.Drawing.Color.Transparent;
			this.lblWhichTask.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWhichTask.Location = new System.Drawing.Point(8, 32);
			this.lblWhichTask.Name = "lblWhichTask";
			this.lblWhichTask.Size = new System.Drawing.Size(267, 16);
			this.lblWhichTask.TabIndex = 0;
			this.lblWhichTask.Text = "Which project do you wish to change to?";
			// 
			// lblProjectId
			// 
			this.lblProjectId.AutoSize = true;
			this.lblProjectId.BackColor = System.Drawing.Color.Transparent;
			this.lblProjectId.Font = new System.Drawing.Font("Arial", 9.75F);
			this.lblProjectId.Location = new System.Drawing.Point(16, 66);
			this.lblProjectId.Name = "lblProjectId";
			this.lblProjectId.Size = new System.Drawing.Size(67, 16);
			this.lblProjectId.TabIndex = 1;
			this.lblProjectId.Text = "Project-Id:";
			this.lblProjectId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTask
			// 
			this.lblTask.AutoSize = true;
			this.lblTask.BackColor = System.Drawing.Color.Transparent;
			this.lblTask.Font = new System.Drawing.Font("Arial", 9.75F);
			this.lblTask.Location = new System.Drawing.Point(16, 92);
			this.lblTask.Name = "lblTask";
			this.lblTask.Size = new System.Drawing.Size(39, 16);
			this.lblTask.TabIndex = 1;
			this.lblTask.Text = "Task:";
			this.lblTask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboTasks
			// 
			this.cboTasks.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.cboTasks.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboTasks.Location = new System.Drawing.Point(104, 87);
			this.cboTasks.Name = "cboTasks";
			this.cboTasks.Size = new System.Drawing.Size(237, 21);
			this.cboTasks.TabIndex = 7;
			// 
			// lblComment
			// 
			this.lblComment.BackColor = System.Drawing.Color.Transparent;
			this.lblComment.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComment.Location = new System.Drawing.Point(16, 120);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(240, 32);
			this.lblComment.TabIndex = 8;
			this.lblComment.Text = "Please choose a project from the list, or enter your own project name…";
			// 
			// cmdEndProject
			// 
			this.cmdEndProject.Location = new System.Drawing.Point(16, 160);
			this.cmdEndProject.Name = "cmdEndProject";
			this.cmdEndProject.Size = new System.Drawing.Size(96, 23);
			this.cmdEndProject.TabIndex = 9;
			this.cmdEndProject.Text = "&Stop working!";
			this.cmdEndProject.Click += new System.EventHandler(this.OnStopWorking);
			// 
			// cmdBreak
			// 
			this.cmdBreak.Location = new System.Drawing.Point(168, 160);
			this.cmdBreak.Name = "cmdBreak";
			this.cmdBreak.Size = new System.Drawing.Size(96, 23);
			this.cmdBreak.TabIndex = 9;
			this.cmdBreak.Text = "Take a break!";
			this.cmdBreak.Click += new System.EventHandler(this.OnTakeABreak);
			// 
			// cmdGoOn
			// 
			this.cmdGoOn.Location = new System.Drawing.Point(168, 160);
			this.cmdGoOn.Name = "cmdGoOn";
			this.cmdGoOn.Size = new System.Drawing.Size(96, 23);
			this.cmdGoOn.TabIndex = 9;
			this.cmdGoOn.Text = "Go On!";
			this.cmdGoOn.Click += new System.EventHandler(this.OnGoOn);
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(272, 128);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(96, 23);
			this.cmdOk.TabIndex = 9;
			this.cmdOk.Text = "&Ok";
			this.cmdOk.Click += new System.EventHandler(this.OnOK);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(272, 160);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(96, 23);
			this.cmdCancel.TabIndex = 9;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// projectSelection
			// 
			this.projectSelection.BackColor = System.Drawing.Color.Transparent;
			this.projectSelection.Location = new System.Drawing.Point(76, 60);
			this.projectSelection.Name = "projectSelection";
			this.projectSelection.Size = new System.Drawing.Size(292, 33);
			this.projectSelection.TabIndex = 10;
			// 
			// ChangeProjectDialog
			// 
			this.AcceptButton = this.cmdOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackgroundImage = global::TellaLin.Watcher.Properties.Resources.timewatcher;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(380, 200);
			this.Controls.Add(this.cboTasks);
			this.Controls.Add(this.projectSelection);
			this.Controls.Add(this.cmdEndProject);
			this.Controls.Add(this.lblComment);
			this.Controls.Add(this.lblProjectId);
			this.Controls.Add(this.lblWhichTask);
			this.Controls.Add(this.lblTask);
			this.Controls.Add(this.cmdBreak);
			this.Controls.Add(this.cmdGoOn);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.cmdCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ChangeProjectDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Change Project";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
