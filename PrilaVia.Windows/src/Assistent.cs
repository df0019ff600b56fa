/*
 * Runs a step-by-step wizard: AssistentDialog shows one AssistentControl page at a time between a
 * header band and a button bar, and each page supplies its behaviour through events that the
 * dialog triggers. On Next the dialog asks the current page for its successor, pushes the old page
 * onto a stack so Back can pop it, and closes with OK when no successor comes back. Pages report
 * changes to CanFinishAssistent and IsNextStepEnabled through events, and the dialog uses them to
 * enable and focus Finish and Next. StartAssistent supplies the first page and the title; without
 * it no page is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrilaVia.Utils;
using TellaLin.Locale;
using Action = PrilaVia.Utils.Action;

namespace PrilaVia.Windows
{
    /// <summary>
    /// Handlers return the page to show next: null ends the wizard with OK, and returning the
    /// current page keeps it on screen. With several handlers attached, only the last one's result
    /// counts.
    /// </summary>
    public delegate AssistentControl NextStepDelegate();

    /// <summary>
    /// One wizard page with no navigation logic of its own: NextStep, ShowControl, Finish and
    /// Cancel only invoke the handlers attached through the Do events, and do nothing when none are
    /// attached (NextStep then returns null).
    /// </summary>
    public class AssistentControl:LocalizedControl
    {
        private bool canFinishAssistent;
        private string stepName;
        private NextStepDelegate onNextStep;
        private Action onShowControl;
        private Action onCancel;
        private Action onInitControl;
        private Action onFinish;
        private Action onCanFinishChanged;
        private Action onIsNextStepEnabledChanged;
        /// <summary>
        /// Starts true, so a page allows Next unless it says otherwise, while CanFinishAssistent
        /// starts false.
        /// </summary>
        private bool isNextStepEnabled = true;

        public AssistentControl()
        {
            InitializeComponent();
        }
        
        public AssistentControl(string localizationSource) : base(localizationSource) { }

        private enum Resources
        {
            Title
        }

        #region Properties

        [Category("Assistent")]
        [Browsable(true)]
        public override string LocalizationSource
        {
            get { return base.LocalizationSource; }
            set { base.LocalizationSource = value; }
        }

        [Category("Assistent")]
        [Browsable(true)]
        public string StepName
        {
            get { return stepName; }
            set { stepName = value; }
        }

        [Category("Assistent")]
        [Browsable(true)]
        public bool CanFinishAssistent
        {
            get { return canFinishAssistent; }
            set 
            { 
                // The change event fires on every assignment, even when the value is unchanged, so
                // the dialog re-reads the flag and moves focus to Finish each time it is true.
                canFinishAssistent = value;
                if (onCanFinishChanged != null) onCanFinishChanged();
            }
        }

        [Category("Assistent")]
        [Browsable(true)]
        public bool IsNextStepEnabled
        {
            get { return isNextStepEnabled; }
            set
            {
                isNextStepEnabled = value;
                if (onIsNextStepEnabledChanged != null) onIsNextStepEnabledChanged();
            }
        }

        #endregion

        #region Public Methods

        public void InitControl()
        {
            // Replaces any StepName set beforehand with the string Reader returns for the Title
            // key, so a step name set in the designer does not survive. The dialog calls this
            // every time the page is shown, including after Back.
            stepName = Reader.GetRegisteredString(this, Resources.Title.ToString());
            if (onInitControl != null) onInitControl();
        }

        public AssistentControl NextStep()
        {
            return onNextStep != null ? onNextStep() : null;
        }

        public void ShowControl()
        {
            if (onShowControl != null)
                onShowControl();
        }

        public void Finish()
        {
            if (onFinish != null)
                onFinish();
        }

        public void Cancel()
        {
            if (onCancel != null)
                onCancel();
        }

        #region Events

        /// <summary>
        /// Custom accessors keep the handlers in private fields, so the handlers are raised only
        /// through the matching public methods of this page.
        /// </summary>
        [Category("Assistent")]
        [Browsable(true)]
        public event NextStepDelegate DoNextStep
        {
            add
            {
                onNextStep += value;
            }
            remove
            {
                onNextStep -= value;
            }
        }

        [Category("Assistent")]
        [Browsable(true)]
        public event Action DoCancel
        {
            add
            {
                onCancel += value;
            }
            remove
            {
                onCancel -= value;
            }
        }

        [Category("Assistent")]
        [Browsable(true)]
        public event Action DoShowControl
        {
            add
            {
                onShowControl += value;
            }
            remove
            {
                onShowControl -= value;
            }
        }

        [Category("Assistent")]
        [Browsable(true)]
        public event Action DoInitControl
        {
            add
            {
                onInitControl += value;
            }
            remove
            {
                onInitControl -= value;
            }
        }

        [Category("Assistent")]
        [Browsable(true)]
        public event Action DoFinish
        {
            add
            {
                onFinish += value;
            }
            remove
            {
                onFinish -= value;
            }
        }

        [Category("Assistent")]
        [Browsable(true)]
        public event Action OnCanFinishChanged
        {
            add
            {
                onCanFinishChanged += value;
            }
            remove
            {
                onCanFinishChanged -= value;
            }
        }

        [Category("Assistent")]
        [Browsable(true)]
        public event Action IsNextStepEnabledChanged
        {
            add
            {
                onIsNextStepEnabledChanged += value;
            }
            remove
            {
                onIsNextStepEnabledChanged -= value;
            }
        }

        #endregion

        #endregion Public Methods

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AssistentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(231)));
            this.Name = "AssistentControl";
            this.Size = new System.Drawing.Size(488, 248);
            this.ResumeLayout(false);

        }
    }

    public class AssistentDialog : LocalizedForm
    {
        private string businessTitle;
        private AssistentControl currentShownControl;
        /// <summary>
        /// Pages already passed, with the most recent on top; its count alone decides whether Back
        /// is enabled.
        /// </summary>
        private System.Collections.Stack controlStack = new System.Collections.Stack();
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button cmdFinish;
        private System.Windows.Forms.Button cmdNext;
        private System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label txtName;
        private System.Windows.Forms.Label txtStep;

        public AssistentDialog()
        {
            InitializeComponent();
        }
        public AssistentDialog(string pLocalizationSource) : base(pLocalizationSource) { InitializeComponent(); }

        /// <summary>
        /// Clears the history, so a second start never offers Back into an earlier run; the pages
        /// of that run leave the form and the dialog's handlers.
        /// </summary>
        public void StartAssistent(AssistentControl controlObject, string title)
        {
            businessTitle = title;
            // The visible page is pushed first, so the loop below detaches it along with the older
            // pages.
            if (currentShownControl != null)
            {
                Controls.Remove(currentShownControl);
                controlStack.Push(currentShownControl);
            }
            foreach (AssistentControl page in controlStack)
            {
                page.OnCanFinishChanged -= OnCanFinishChanged;
                page.IsNextStepEnabledChanged -= OnIsNextStepEnabledChanged;
            }
            controlStack = new System.Collections.Stack();
            SetCurrentControl(controlObject, true);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Overwrites the header and the caption with the title given to StartAssistent. Until
            // then, SetCurrentControl has copied the designer caption into the header.
            txtName.Text = businessTitle;
            this.Text = businessTitle;
        }

        private void SetCurrentControl(AssistentControl controlObject, bool onShowControlMethod)
        {
            // Passes the dialog's Tag on to the page, so every page sees the same object.
            controlObject.Tag = this.Tag;
            controlObject.InitControl();
            // Fits the page between the header and the button panels with 8 pixels at the sides
            // and 4 above and below. With the designer sizes (header 504 wide and 66 high, button
            // bar top at 330) the page sits at (8, 70) and is 488 by 256.
            controlObject.Location = new Point(panel1.Left + 8, panel1.Bottom + 4);
            controlObject.Size = new Size(panel1.Width - 16, panel2.Top - panel1.Bottom - 8);
            Controls.Add(controlObject);
            currentShownControl = controlObject;

            cmdBack.Enabled = controlStack.Count != 0;
            cmdFinish.Enabled = controlObject.CanFinishAssistent;
            cmdNext.Enabled = controlObject.IsNextStepEnabled;

            // Finish takes focus over Next when both are enabled.
            if (cmdFinish.Enabled) cmdFinish.Focus();
            else if (cmdNext.Enabled) cmdNext.Focus();
            
            txtStep.Text = currentShownControl.StepName;
            txtName.Text = this.Text;

            // After Back, the page is shown again without ShowControl and without attaching the
            // handlers a second time. They stayed attached from its first showing, because pages
            // are only detached in StartAssistent.
            if (!onShowControlMethod) return;
            this.Refresh();
            controlObject.OnCanFinishChanged += OnCanFinishChanged;
            controlObject.IsNextStepEnabledChanged += OnIsNextStepEnabledChanged;
            controlObject.ShowControl();
        }

        private void OnIsNextStepEnabledChanged()
        {
            // A page may raise the change from another thread; the handler then re-runs itself on
            // the UI thread through Invoke and returns.
            if (cmdNext.InvokeRequired)
            {
                Invoke(new Action(OnIsNextStepEnabledChanged));
                return;
            }

            cmdNext.Enabled = currentShownControl.IsNextStepEnabled;
            // Next gets focus only while the page cannot finish, keeping Finish first as in
            // SetCurrentControl.
            if (cmdNext.Enabled && !currentShownControl.CanFinishAssistent)
                cmdNext.Focus();
        }

        private void OnCanFinishChanged()
        {
            if (cmdFinish.InvokeRequired)
            {
                Invoke(new Action(OnCanFinishChanged));
                return;
            }

            // Reads the visible page, not the page that raised the event, so an event from a
            // stacked page resets the button from the visible page's value.
            cmdFinish.Enabled = currentShownControl.CanFinishAssistent;
            if (cmdFinish.Enabled) cmdFinish.Focus();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, so a modal caller sees Cancel after Close.
            if (currentShownControl != null)
                currentShownControl.Cancel();
            Close();
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            AssistentControl nextControl = currentShownControl.NextStep();
            // Three outcomes: null ends the wizard with OK; the same page means the page refused
            // to move on and nothing changes; any other page becomes current and the old one goes
            // onto the stack.
            if (nextControl == null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (nextControl != currentShownControl)
            {
                controlStack.Push(currentShownControl);
                Controls.Remove(currentShownControl);
                SetCurrentControl(nextControl, true);
            }
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            // The current page's Cancel handlers also run on Back, before the previous page
            // returns. That page gets InitControl again but not ShowControl.
            if (currentShownControl != null)
                currentShownControl.Cancel();
            if (controlStack.Count > 0)
            {
                AssistentControl previousControl = (AssistentControl)controlStack.Pop();
                Controls.Remove(currentShownControl);
                SetCurrentControl(previousControl, false);
            }
        }

        private void OnFinishClick(object sender, EventArgs e)
        {
            // Only the page on screen gets Finish; the pages on the stack are not told.
            currentShownControl.Finish();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void AssistentDialog_Load(object sender, EventArgs e)
        {
            // Copies the caption into the header and shows the current page's name if
            // StartAssistent has already set a page.
            txtName.Text = this.Text;
            if (currentShownControl != null)
                txtStep.Text = currentShownControl.StepName;
        }

        /// <summary>
        /// Designer layout: through AcceptButton and CancelButton, Enter clicks Next and Escape
        /// clicks Cancel, and equal minimum and maximum sizes keep the dialog at one size.
        /// </summary>
        private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtStep = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdBack = new System.Windows.Forms.Button();
			this.cmdNext = new System.Windows.Forms.Button();
			this.cmdFinish = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Controls.Add(this.txtStep);
			this.panel1.Controls.Add(this.txtName);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(504, 66);
			this.panel1.TabIndex = 0;
			// 
			// txtStep
			// 
			this.txtStep.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtStep.ForeColor = System.Drawing.Color.White;
			this.txtStep.Location = new System.Drawing.Point(24, 40);
			this.txtStep.Name = "txtStep";
			this.txtStep.Size = new System.Drawing.Size(432, 24);
			this.txtStep.TabIndex = 1;
			this.txtStep.Text = "Step";
			// 
			// txtName
			// 
			this.txtName.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtName.ForeColor = System.Drawing.Color.White;
			this.txtName.Location = new System.Drawing.Point(8, 8);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(440, 23);
			this.txtName.TabIndex = 0;
			this.txtName.Text = "Überschrift";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.cmdCancel);
			this.panel2.Controls.Add(this.cmdBack);
			this.panel2.Controls.Add(this.cmdNext);
			this.panel2.Controls.Add(this.cmdFinish);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 330);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(502, 40);
			this.panel2.TabIndex = 1;
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(168, 8);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Abbrechen";
			this.cmdCancel.Click += new System.EventHandler(this.OnCancelClick);
			// 
			// cmdBack
			// 
			this.cmdBack.Location = new System.Drawing.Point(248, 8);
			this.cmdBack.Name = "cmdBack";
			this.cmdBack.Size = new System.Drawing.Size(75, 23);
			this.cmdBack.TabIndex = 2;
			this.cmdBack.Text = "< Zurück";
			this.cmdBack.Click += new System.EventHandler(this.OnBackClick);
			// 
			// cmdNext
			// 
			this.cmdNext.Location = new System.Drawing.Point(320, 8);
			this.cmdNext.Name = "cmdNext";
			this.cmdNext.Size = new System.Drawing.Size(75, 23);
			this.cmdNext.TabIndex = 1;
			this.cmdNext.Text = "Weiter >";
			this.cmdNext.Click += new System.EventHandler(this.OnNextClick);
			// 
			// cmdFinish
			// 
			this.cmdFinish.Location = new System.Drawing.Point(400, 8);
			this.cmdFinish.Name = "cmdFinish";
			this.cmdFinish.Size = new System.Drawing.Size(96, 23);
			this.cmdFinish.TabIndex = 0;
			this.cmdFinish.Text = "Fertigstellen";
			this.cmdFinish.Click += new System.EventHandler(this.OnFinishClick);
			// 
			// AssistentDialog
			// 
			this.AcceptButton = this.cmdNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(231)));
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(502, 370);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(508, 396);
			this.MinimumSize = new System.Drawing.Size(508, 396);
			this.Name = "AssistentDialog";
			this.Text = "AssistentDialog";
			this.Load += new System.EventHandler(this.AssistentDialog_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
    }
}
