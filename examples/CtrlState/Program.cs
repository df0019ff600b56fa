/*
 * Builds a form of four keyed buttons whose enabled and visible states a ControlStateExtender
 * sets, with a role combo box and two check boxes as the inputs. Main calls Start once
 * construction has added every control. The role lives in Thread.CurrentPrincipal, and each input
 * change calls Refresh. With /print the form is shown once and the states are printed without a
 * message loop.
 */
using System;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using CtrlState;

namespace CtrlStateExample
{
	/// <summary>
	/// A form whose buttons the ControlStateExtender enables, disables or hides, by the states of
	/// the embedded uiStates.config, the user's role and the form's check and visibility methods.
	/// Choosing another role refreshes them. "/print Role" prints the states for that role instead.
	/// </summary>
	public class ExampleForm : Form
	{
		private readonly ControlStateExtender states = new ControlStateExtender();
		public readonly Button[] Buttons;
		private readonly CheckBox chkChanged = new CheckBox();
		private readonly CheckBox chkData = new CheckBox();
		private readonly ComboBox cboRole = new ComboBox();

		public ExampleForm()
		{
			this.Text = "CtrlState example";
			this.ClientSize = new System.Drawing.Size(320, 200);
			string[] names = { "cmdLocked", "cmdAdmin", "cmdSave", "cmdExport" };
			this.Buttons = new Button[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				Button button = new Button();
				// Name and text both take the key, so the printed Name matches the key passed to
				// SetControlKey.
				button.Name = button.Text = names[i];
				// Buttons stack 30 pixels apart, so cmdExport at index 3 sits at y = 10 + 3 * 30 =
				// 100.
				button.SetBounds(10, 10 + i * 30, 120, 24);
				this.Controls.Add(button);
				this.states.SetControlKey(button, names[i]);
				this.Buttons[i] = button;
			}
			this.chkChanged.Text = "Changed";
			this.chkChanged.SetBounds(150, 10, 150, 24);
			this.chkData.Text = "Has data";
			this.chkData.SetBounds(150, 40, 150, 24);
			this.cboRole.Items.AddRange(new object[] { "View", "Admin" });
			this.cboRole.SetBounds(150, 70, 150, 24);
			// SetRole runs before Refresh so the refresh sees the newly set principal.
			this.cboRole.SelectedIndexChanged += delegate { SetRole((string)this.cboRole.SelectedItem); this.states.Refresh(); };
			this.chkChanged.CheckedChanged += delegate { this.states.Refresh(); };
			this.chkData.CheckedChanged += delegate { this.states.Refresh(); };
			this.Controls.AddRange(new Control[] { this.chkChanged, this.chkData, this.cboRole });
		}

		public void Start()
		{
			this.states.Initialize(this);
		}

		/// <summary>
		/// Each check method receives the control but ignores it. IsChanged and IsSaved are
		/// opposites, so exactly one of them is true at any moment.
		/// </summary>
		public bool IsChanged(object control) { return this.chkChanged.Checked; }
		public bool IsSaved(object control) { return !this.chkChanged.Checked; }
		public bool HasData(object control) { return this.chkData.Checked; }

		public static void SetRole(string role)
		{
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("example"), new[] { role });
		}

		[STAThread]
		public static void Main(string[] args)
		{
			// With two or more arguments the second becomes the role whatever the first is, so
			// "/print Admin" prints for Admin. Otherwise the role is View.
			SetRole(args.Length > 1 ? args[1] : "View");
			using (ExampleForm form = new ExampleForm())
			{
				form.Start();
				if (args.Length > 0 && args[0] == "/print")
				{
					// Show comes before printing because a WinForms control reports Visible false
					// while its parent form is not shown.
					form.Show();
					foreach (Button button in form.Buttons)
						Console.WriteLine(button.Name + " enabled=" + button.Enabled + " visible=" + button.Visible);
					return;
				}
				Application.Run(form);
			}
		}
	}
}
