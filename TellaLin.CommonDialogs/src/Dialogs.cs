using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AraCrypt;
using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Locale;

namespace TellaLin.CommonDialogs
{
	/// <summary>
	/// The plain frame of the common dialogs: texts from "TpCommonDialogs", an OK and a Cancel
	/// button at the bottom, and rows of labelled fields added from the top.
	/// </summary>
	public class CommonDialog : LocalizedForm
	{
		private int nextTop = 12;
		protected readonly Button cmdOk = new Button();
		protected readonly Button cmdCancel = new Button();

		/// <summary>Creates the frame; its title is the text of the key "Title".</summary>
		public CommonDialog() : base("TpCommonDialogs")
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ClientSize = new Size(380, 60);
			this.Text = this.Reader.GetRegisteredString(this, "Title");
			this.cmdOk.Text = this.Reader.GetRegisteredString("CommonDialog", "OK");
			this.cmdCancel.Text = this.Reader.GetRegisteredString("CommonDialog", "Cancel");
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdOk.Click += delegate { this.OnOk(); };
			this.AcceptButton = this.cmdOk;
			this.CancelButton = this.cmdCancel;
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.cmdCancel);
			this.PlaceButtons();
		}

		/// <summary>Adds a row: the text of the key as label, then the control.</summary>
		protected T AddRow<T>(string key, T control) where T : Control
		{
			int height = Math.Max(control.Height, 20);
			if (key != null)
			{
				Label label = new Label();
				label.Text = this.Reader.GetRegisteredString(this, key);
				label.SetBounds(12, this.nextTop + 3, 140, Math.Max(20, TextRenderer.MeasureText(label.Text, label.Font, new Size(140, 0), TextFormatFlags.WordBreak).Height));
				this.Controls.Add(label);
				control.SetBounds(158, this.nextTop, 210, control.Height);
				height = Math.Max(height, label.Height);
			}
			else
				control.SetBounds(12, this.nextTop, 356, control.Height);
			this.Controls.Add(control);
			this.nextTop += height + 8;
			this.ClientSize = new Size(380, this.nextTop + 44);
			this.PlaceButtons();
			return control;
		}

		private void PlaceButtons()
		{
			this.cmdOk.SetBounds(212, this.ClientSize.Height - 34, 75, 24);
			this.cmdCancel.SetBounds(293, this.ClientSize.Height - 34, 75, 24);
		}

		/// <summary>OK: closes with OK unless Accept says no.</summary>
		protected virtual void OnOk()
		{
			if (!this.Accept())
				return;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>True when the input may be taken; shows why not otherwise.</summary>
		protected virtual bool Accept()
		{
			return true;
		}

		/// <summary>Shows the text of the key in a message box.</summary>
		protected void Inform(string key)
		{
			MessageBox.Show(this, this.Reader.GetRegisteredString(this, key), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}

	/// <summary>
	/// Asks for the password of a user; OK only for the right one (MD5 as stored).
	/// </summary>
	public class QueryPasswordDialog : CommonDialog
	{
		private readonly IUser user;
		private readonly TextBox txtPassword = new TextBox();

		/// <summary>Asks for the password of the user with the id.</summary>
		public QueryPasswordDialog(ITellaLinConnection connection, Guid userId)
		{
			this.user = Factory.UserService.LoadUser(connection, userId);
			this.txtPassword.UseSystemPasswordChar = true;
			this.AddRow("Password", this.txtPassword);
		}

		/// <summary>True when the user has a password.</summary>
		public bool IsPasswordAssigned
		{
			get { return this.user != null && !string.IsNullOrEmpty(this.user.Md5PassHash); }
		}

		/// <summary>True for the user's password.</summary>
		protected override bool Accept()
		{
			if (this.IsPasswordAssigned && string.Equals(Md5Crypt.ComputeHash(this.txtPassword.Text), this.user.Md5PassHash, StringComparison.OrdinalIgnoreCase))
				return true;
			this.Inform("WrongPassword");
			return false;
		}
	}

	/// <summary>
	/// Asks for the password of a web database and sets it on the connection.
	/// </summary>
	public class QueryWebServicePasswordDialog : CommonDialog
	{
		private readonly TellaLinConnection connection;
		private readonly TextBox txtPassword = new TextBox();
		private readonly TextBox txtUserPassword = new TextBox();

		/// <summary>Asks for the passwords of the connection.</summary>
		public QueryWebServicePasswordDialog(ITellaLinConnection connection)
		{
			this.connection = (TellaLinConnection)connection;
			this.AddRow(null, new Label()).Text = connection.DbAlias + " (" + connection.QualifiedUrl + ")";
			this.txtPassword.UseSystemPasswordChar = true;
			this.txtUserPassword.UseSystemPasswordChar = true;
			this.AddRow("Password", this.txtPassword);
			this.AddRow("UserPassword", this.txtUserPassword);
		}

		/// <summary>Sets the passwords on the connection.</summary>
		protected override bool Accept()
		{
			this.connection.Password = this.txtPassword.Text;
			this.connection.UserPassword = this.txtUserPassword.Text;
			return true;
		}
	}

	/// <summary>
	/// Shows a failed connection and its error, and asks whether to try again.
	/// </summary>
	public static class ConnectionFailureDialog
	{
		/// <summary>Shows the failure; returns true to try again.</summary>
		public delegate bool FailureThreadDelegate(string connection, Exception exception, AutoResetEvent autoResetEvent);

		/// <summary>Asks whether to try the connection again.</summary>
		public static bool Run(string connection, Exception exception, AutoResetEvent autoResetEvent)
		{
			PrilaVia.Windows.ReadLocalization reader = PrilaVia.Windows.Localization.Singleton.GetReader("TpCommonDialogs");
			string text = string.Format(reader.GetRegisteredString("ConnectionFailureDialog", "Question"), connection, exception.Message);
			// The message box installs Windows Forms' context on this thread-pool thread; it is
			// put back, or work that the pool later runs here (the web calls' continuations) waits forever.
			SynchronizationContext context = SynchronizationContext.Current;
			try
			{
				return MessageBox.Show(text, reader.GetRegisteredString("ConnectionFailureDialog", "Title"), MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry;
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(context);
			}
		}
	}
}
