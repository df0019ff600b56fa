using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PrilaVia.Model.PublicHolidays;
using PrilaVia.Windows;
using TellaLin.Business.DatabaseHelper;
using TellaLin.Dao;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Interfaces;
using TellaLin.UIDataModel.WebUpdate;
using TellaLin.Updates;

namespace TellaLin.Flow
{
	/// <summary>
	/// A wizard page of the flows: texts from "TpFlow", rows of labelled fields from the top.
	/// </summary>
	public class FlowPage : AssistentControl
	{
		private int nextTop = 8;

		/// <summary>Creates the page.</summary>
		public FlowPage()
		{
			this.LocalizationSource = "TpFlow";
		}

		/// <summary>Adds a row: the text of the key as label (none for null), then the control.</summary>
		protected T AddRow<T>(string key, T control) where T : Control
		{
			int left = 8;
			if (key != null)
			{
				Label label = new Label();
				label.Text = this.Reader.GetRegisteredString(this, key);
				label.SetBounds(8, this.nextTop + 3, 150, 20);
				this.Controls.Add(label);
				left = 164;
			}
			control.SetBounds(left, this.nextTop, 470 - left, control.Height);
			this.Controls.Add(control);
			this.nextTop += Math.Max(control.Height, 20) + 6;
			return control;
		}

		/// <summary>Shows an error and keeps the page.</summary>
		protected AssistentControl Fail(Exception e)
		{
			MessageBox.Show(this, e.Message, this.StepName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return this;
		}
	}
}

namespace TellaLin.Flow.WebUpdate
{
	/// <summary>
	/// Shows the newer version found, with its download and information addresses.
	/// </summary>
	public class WebUpdateFoundControl : FlowPage
	{
		/// <summary>Shows the version found for the kind of release checked.</summary>
		public WebUpdateFoundControl(WebUpdateInfo info, WebUpdateCheckEnum result)
		{
			this.AddRow("Application", new Label()).Text = info.Application;
			this.AddRow("Version", new Label()).Text = info.Version + " (" + result + ")";
			this.AddRow("Download", new LinkLabel()).Text = info.DownloadUrl;
			this.AddRow("Information", new LinkLabel()).Text = info.InfoUrl;
			this.IsNextStepEnabled = false;
			this.CanFinishAssistent = true;
		}
	}
}

namespace TellaLin.Flow.OpenDatabase
{
	/// <summary>
	/// Opens a database: a database file, or a database behind the web server (address, alias,
	/// password, user). The connection in the dialog's Tag is filled and checked; an outdated
	/// database file is updated to the current version, each update shown as it runs.
	/// </summary>
	public class WelcomeControl : FlowPage
	{
		private readonly RadioButton optFile = new RadioButton();
		private readonly TextBox txtFile = new TextBox();
		private readonly RadioButton optWeb = new RadioButton();
		private readonly TextBox txtUrl = new TextBox();
		private readonly TextBox txtAlias = new TextBox();
		private readonly TextBox txtPassword = new TextBox();
		private readonly TextBox txtUser = new TextBox();
		private readonly ListBox lstProgress = new ListBox();

		/// <summary>Creates the page.</summary>
		public WelcomeControl()
		{
			this.optFile.Checked = true;
			this.AddRow(null, this.optFile).Text = this.Reader.GetRegisteredString(this, "DatabaseFile");
			this.AddRow("File", this.txtFile);
			this.AddRow(null, this.optWeb).Text = this.Reader.GetRegisteredString(this, "WebDatabase");
			this.AddRow("Url", this.txtUrl);
			this.AddRow("DbAlias", this.txtAlias);
			this.txtPassword.UseSystemPasswordChar = true;
			this.AddRow("Password", this.txtPassword);
			this.AddRow("UserName", this.txtUser);
			this.lstProgress.Height = 40;
			this.AddRow(null, this.lstProgress);
			this.DoShowControl += delegate
			{
				ITellaLinConnection connection = this.Tag as ITellaLinConnection;
				if (connection != null && connection.TpDatabaseType == TpDatabaseType.SQLite)
					this.txtFile.Text = connection.ConnectionString;
			};
			this.DoNextStep += this.Open;
		}

		private AssistentControl Open()
		{
			TellaLinConnection connection = (TellaLinConnection)this.Tag;
			try
			{
				if (this.optWeb.Checked)
				{
					connection.TpDatabaseType = TpDatabaseType.TPWDB20;
					connection.Url = this.txtUrl.Text.Trim();
					connection.DbAlias = this.txtAlias.Text.Trim();
					connection.Password = this.txtPassword.Text;
					connection.UserName = this.txtUser.Text.Trim();
					connection.ConnectionString = connection.QualifiedUrl + "/" + connection.DbAlias;
				}
				else
				{
					connection.TpDatabaseType = TpDatabaseType.SQLite;
					connection.ConnectionString = this.txtFile.Text.Trim();
				}
				Factory.DatabaseProvider.IsDatabaseAvailable(connection);
				if (connection.TpDatabaseType == TpDatabaseType.SQLite)
					this.Update(connection);
				Factory.DatabaseProvider.IsDatabaseValid(connection);
				return null;
			}
			catch (Exception e)
			{
				return this.Fail(e);
			}
		}

		/// <summary>
		/// Runs, in order, each update whose start version the database holds, all in one logical
		/// transaction: when one fails, the database is left as it was.
		/// </summary>
		private void Update(ITellaLinConnection connection)
		{
			Factory.DatabaseProvider.GetDatabaseVersion(connection);
			Factory.DatabaseProvider.BeginLogicalTransaction(connection);
			try
			{
				foreach (IUpdateService update in new IUpdateService[] { new UpdateTo190(), new UpdateTo191(), new UpdateTo193() })
				{
					if (!update.CheckUpdateVersion(connection))
						continue;
					update.OnInformation += this.ShowInformation;
					update.DoUpdate(connection);
				}
			}
			catch (Exception)
			{
				TpSQLiteDatabase.RollbackLogicalTransaction(connection.ConnectionString);
				Factory.DatabaseProvider.GetDatabaseVersion(connection);
				throw;
			}
			Factory.DatabaseProvider.CommitLogicalTransaction(connection);
		}

		private void ShowInformation(object caller, Enum information, int step, params string[] args)
		{
			ReadLocalization reader = Localization.Singleton.GetReader("TpFlow");
			this.lstProgress.Items.Add(step + ": " + reader.GetRegisteredString(caller, information) + string.Join(string.Empty, args));
			this.lstProgress.SelectedIndex = this.lstProgress.Items.Count - 1;
			this.lstProgress.Refresh();
		}
	}
}

namespace TellaLin.Flow.CreateDatabase
{
	/// <summary>
	/// Creates a new database file with the current schema and the country of the current
	/// region, and stores the current user in it as its Administrator.
	/// </summary>
	public class CreateWelcomeControl : FlowPage
	{
		private readonly TextBox txtFile = new TextBox();

		/// <summary>Creates the page.</summary>
		public CreateWelcomeControl()
		{
			this.AddRow("File", this.txtFile);
			this.DoNextStep += this.Create;
		}

		private AssistentControl Create()
		{
			TellaLinConnection connection = (TellaLinConnection)this.Tag;
			try
			{
				connection.TpDatabaseType = TpDatabaseType.SQLite;
				connection.ConnectionString = this.txtFile.Text.Trim();
				Factory.DatabaseProvider.CreateDatabase(connection);

				CountryStub country = new CountryStub();
				country.Name = RegionInfo.CurrentRegion.EnglishName;
				Factory.DatabaseProvider.PreFillDatabase(connection, new List<ICountry>(new ICountry[] { country }));

				IUser creator = Factory.UserService.CreateUser(connection, Factory.UserService.GetLogonName(connection));
				creator.Rights = UserRights.Administrator;
				Factory.UserService.SaveUser(connection, creator);
				return null;
			}
			catch (Exception e)
			{
				return this.Fail(e);
			}
		}
	}
}
