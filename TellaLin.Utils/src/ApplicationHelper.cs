using System;
using System.Collections;
using System.Resources;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using TellaLin.Dao;
using TellaLin.Dao.Licensing;
using TellaLin.Dao.Security;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Interfaces;
using TellaLin.Interfaces.Core;
using TellaLin.UIDataModel.Settings;
using TellaLin.Utils;

namespace TellaLin.Utils
{
	/// <summary>
	/// A helper class with static functions, defining messages on a user level or initialize the principal.
	/// </summary>
	public class ApplicationHelper
	{
		private static readonly PrilaVia.Windows.ReadLocalization reader = PrilaVia.Windows.Localization.Singleton.GetReader("TpCommonDialogs");
		private static readonly AppSettings appSettings = System.Configuration.ConfigurationManager.GetSection(AppSettings.Section) as AppSettings;
		private static Hashtable principalOverwrite = new Hashtable();

		public static void InitTellaLinPrincipal(ITellaLinConnection connection, IUser logonUser)
		{
			Factory.TechLogService.LogInformation(typeof(ApplicationHelper), "Set TellaLin principal to ", logonUser.LogonName);
			TellaLinPrincipal principal = Thread.CurrentPrincipal as TellaLinPrincipal;
			if (principal == null)
			{
				principal = new TellaLinPrincipal(
                    logonUser,
                    new TellaLinIdentity(logonUser));
				AppDomain.CurrentDomain.SetThreadPrincipal(principal);
                Thread.CurrentPrincipal = principal;
			}
			else
			{
                // Update identity only if it has changed!
				if (principal.LogonUserId != logonUser.Id)
				{
					principal.Identity = new TellaLinIdentity(logonUser);
				}
				principal.LogonUser = logonUser;
			}
			connection.CurrentUserId = principal.LogonUserId;

			principalOverwrite[connection.ConnectionString] = logonUser;
		}

		public static void InitTellaLinPrincipal(ITellaLinConnection connection)
		{
			if (principalOverwrite.ContainsKey(connection.ConnectionString))
			{
				InitTellaLinPrincipal(connection, (IUser)principalOverwrite[connection.ConnectionString]);
				return;
			}
			connection.CurrentUserId = Guid.Empty;
			IUser logonUser = null;
			if (!connection.IsEmpty)
			{
				// A failed look-up is thrown and grants no rights: only a user that is not stored gets the stand-in below.
				logonUser = Factory.UserService.GetCurrentUser(connection);
			}
			if (logonUser == null)
			{
				logonUser = new UserStub();
				logonUser.LogonName = Factory.UserService.GetLogonName(connection);
				logonUser.Rights = UserRights.TimeAdmin;
			}
			Factory.TechLogService.LogInformation(typeof(ApplicationHelper), "Set TellaLin principal to ", logonUser.LogonName);
			TellaLinPrincipal principal = Thread.CurrentPrincipal as TellaLinPrincipal;
			if (principal == null)
			{
				principal = new TellaLinPrincipal(
					logonUser,
					new TellaLinIdentity(logonUser));
				AppDomain.CurrentDomain.SetThreadPrincipal(principal);
				Thread.CurrentPrincipal = principal;
			}
			else
			{
				// Update identity only if it has changed!
				if (principal.LogonUserId != logonUser.Id)
				{
					principal.Identity = new TellaLinIdentity(logonUser);
				}
				principal.LogonUser = logonUser;
			}
			connection.CurrentUserId = principal.LogonUserId;
		}

		/// <summary>
		/// Sets the identity of the user in it's current principal. The user has to be equal or less rights enabled than the logged on user.
		/// It changes the point of view of a logged on user.
		/// </summary>
		/// <param name="connection">Represents the connection to the database.</param>
		/// <param name="user">Represents the new logged on user considering a new point of view or an initial one.</param>
		public static void SetTellaLinIdentity(ITellaLinConnection connection, IUser user)
		{
			Guid? currentLogonUserId = Identity;
			if (currentLogonUserId == null || currentLogonUserId.Value != user.Id)
			{
				Factory.TechLogService.LogInformation(
					typeof(ApplicationHelper),
					"Set TellaLin Identity to ",
					user.LogonName);
			}
			else
			{
				Factory.TechLogService.LogInformation(
					typeof(ApplicationHelper),
					"Update TellaLin Identity");
			}
			TellaLinIdentity identity = new TellaLinIdentity(user);
			TellaLinPrincipal principal = Thread.CurrentPrincipal as TellaLinPrincipal;
			if (principal == null)
			{
				throw new InvalidOperationException("No TellaLin Principal has been set.");
			}
			principal.Identity = identity;

			connection.CurrentUserId = principal.LogonUserId;
		}

		/// <summary>
		/// This method is for opening a question dialog on a user level.
		/// </summary>
		/// <param name="parentWindow">Represents the parent window of the question dialog.</param>
		/// <param name="parentReader">The reader for getting the localized strings.</param>
		/// <param name="resource">The resource string which shall be used.</param>
		/// <param name="parameters">The parameters to fill in into the string.</param>
		/// <returns>Returns a <code>DialogResult</code>.</returns>
		public static DialogResult ShowQuestion(IWin32Window parentWindow, PrilaVia.Windows.ReadLocalization parentReader, Enum resource, params string[] parameters)
		{
			Control control = parentWindow as Control;
			if ((control != null) && control.InvokeRequired)
			{
				return (DialogResult)control.Invoke(
					new ShowQuestionDelegate(ApplicationHelper.ShowQuestion),
					parentWindow,
					parentReader,
					resource,
					parameters);
			}
			string message = parentReader.GetRegisteredString(parentWindow, resource);
            if ((parameters != null) && (parameters.Length > 0))
            {
                message = string.Format(message, parameters);
            }
			Factory.TechLogService.LogInformation(parentWindow.GetType(), message);
			return MessageBox.Show(
				parentWindow,
				message,
				ApplicationHelper.ProductLabel,
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question);
		}

        /// <summary>
        /// This method is for opening an exception dialog on a user level.
        /// </summary>
        /// <param name="parentWindow">Represents the parent window of the exception dialog.</param>
        /// <param name="preText">An additional text wich will be added before the part of the exception message.</param>
        /// <param name="exception">The exception which shall be prompted to the user.</param>
        public static void ShowException(IWin32Window parentWindow, string preText, Exception exception)
        {
            Control control = parentWindow as Control;
            if ((control != null) && control.InvokeRequired)
            {
                control.Invoke(
                    new ShowExceptionDelegate(ApplicationHelper.ShowException),
                    parentWindow,
                    preText,
                    exception);
                return;
            }
			Type type = parentWindow == null ? typeof(ApplicationHelper) : parentWindow.GetType();
			Factory.TechLogService.LogException(type, exception);
			MessageBoxIcon icon = MessageBoxIcon.Exclamation;
			if (exception is TellaLinException)
			{
				icon = MessageBoxIcon.Asterisk;
			}
            string message = string.IsNullOrEmpty(preText)
                ? exception.Message
                : preText + "\n\n" + exception.Message;
			if (parentWindow != null)
			{
				MessageBox.Show(
					parentWindow,
					message,
					ApplicationHelper.ProductLabel,
					MessageBoxButtons.OK,
					icon);
			}
			else 
			{
				MessageBox.Show(
					message,
					ApplicationHelper.ProductLabel,
					MessageBoxButtons.OK,
					icon);
			}
        }

        /// <summary>
        /// This method is for opening an information dialog on a user level.
        /// </summary>
        /// <param name="parentWindow">Represents the parent window of the information dialog.</param>
        /// <param name="parentReader">The reader for getting the localized strings.</param>
        /// <param name="resource">The resource string which shall be used.</param>
        /// <param name="parameters">The parameters to fill in into the string.</param>
        public static void ShowInformation(IWin32Window parentWindow, PrilaVia.Windows.ReadLocalization parentReader, Enum resource, params string[] parameters)
        {
            Control control = parentWindow as Control;
            if ((control != null) && control.InvokeRequired)
            {
                control.Invoke(
                    new ShowInformationDelegate(ApplicationHelper.ShowInformation),
                    parentWindow,
                    parentReader,
                    resource,
                    parameters);
                return;
            }
            string message = parentReader.GetRegisteredString(parentWindow, resource);
			if ((parameters != null) && (parameters.Length > 0))
			{
				message = string.Format(message, parameters);
			}
			Factory.TechLogService.LogInformation(parentWindow.GetType(), message);
            MessageBox.Show(
                parentWindow,
                message,
                ApplicationHelper.ProductLabel,
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// This method is for opening an information dialog on a user level.
        /// </summary>
		/// <param name="parentWindow">Represents the parent window of the information dialog.</param>
		/// <param name="message">Represents the message which shall be prompted to the user.</param>
		public static void ShowInformation(IWin32Window parentWindow, string message)
		{
			Factory.TechLogService.LogInformation(
				parentWindow.GetType(),
				message);
			MessageBox.Show(
				parentWindow,
				message,
				ApplicationHelper.ProductLabel,
				MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk);
		}

        /// <summary>
        /// This method downgrades the principal to a specified user rights level.
        /// </summary>
        /// <param name="rights">The new user rights level.</param>
        public static void DowngradePrincipal(UserRights rights)
        {
            TellaLinPrincipal principal = Thread.CurrentPrincipal as TellaLinPrincipal;
            if (principal != null)
            {
                principal.DowngradePrincipal(rights);
            }
        }

        private delegate void ShowExceptionDelegate(IWin32Window parentWindow, string preText, Exception exception);
        private delegate void ShowInformationDelegate(IWin32Window parentWindow, PrilaVia.Windows.ReadLocalization parentReader, Enum resource, params string[] parameters);
		private delegate DialogResult ShowQuestionDelegate(IWin32Window parentWindow, PrilaVia.Windows.ReadLocalization parentReader, Enum resource, params string[] parameters);

        /// <summary>
        /// This property returns the unique user identification of the logon user. If no principal exists, it returns values --> null.
        /// </summary>
        public static Guid? Identity
        {
            get
            {
                // Check principal
				TellaLinPrincipal principal = Thread.CurrentPrincipal as TellaLinPrincipal;
				if (principal == null)
				{
					return null;
				}
				TellaLinIdentity identity = principal.Identity as TellaLinIdentity;
				if (identity == null)
				{
					return null;
				}
				return identity.UserId;
            }
        }

        /// <summary>
        /// This property returns the unique user identification of the logon user. If no principal exists, it returns values --> null.
        /// </summary>
        public static Guid? Principal
        {
            get
            {
                // Check principal
				TellaLinPrincipal principal = Thread.CurrentPrincipal as TellaLinPrincipal;
				return principal != null
					? (Guid?)principal.LogonUserId
					: null;
            }
        }

        /// <summary>
        /// This property returns the formatted product label with the product name and version.
        /// </summary>
        public static string ProductLabel
        {
            get 
            {
				return System.Windows.Forms.Application.ProductName + " v" + System.Windows.Forms.Application.ProductVersion;
            }
        }

        /// <summary>
        /// This property returns the reader to obtain a localized string.
        /// </summary>
        private static PrilaVia.Windows.ReadLocalization Reader
        {
            get
            {
                return ApplicationHelper.reader;
            }
        }

        /// <summary>
        /// This method checks the assoziated rights of the user. Only users with at least the specified rights hold the result: true.
        /// </summary>
        /// <param name="rights">The user rights level that shall be checked.</param>
        /// <returns>Returns true, if the logon user holds at least an assoziated rights level. Otherwise the method returns false.</returns>
        public bool IsInRole(UserRights rights)
        {
            return Thread.CurrentPrincipal.IsInRole(rights.ToString());
        }

		/// <summary>
		/// Sets the application title with consideration of the database connection and the current state of licensing.
		/// </summary>
		/// <param name="appForm">Represents the MDIForm of the application which title shall be changed.</param>
		/// <param name="connection">Represents the database connection.</param>
		/// <param name="state">Represents the current licensing state of the user.</param>
		public static void SetApplicationLabel(Form appForm, ITellaLinConnection connection, LicensingState state)
		{
			string template = string.Empty;
			switch (state)
			{
				case LicensingState.Valid:
				case LicensingState.Trial:
					break;
				default:
					template += "{0} - ";
					break;
			}
			template += "{1}";
			if (appSettings.BuildInfo != AppBuildInfo.Entire)
			{
				template += " - {2}";
			}
			if (connection != null)
			{
				template += " [{3}]";
			}
			appForm.Text = string.Format(
				template,
				ApplicationHelper.Reader.GetRegisteredString("ApplicationHelper", state.ToString()),
				ApplicationHelper.ProductLabel,
				ApplicationHelper.Reader.GetRegisteredString("AppSettings", appSettings.BuildInfo.ToString()),
				connection != null ? connection.DisplayName : string.Empty);
		}

		/// <summary>
		/// This method is for opening a question dialog on a non-blocking user level.
		/// </summary>
		/// <param name="parentWindow">Represents the parent of the uncritical window.</param>
		/// <param name="message">Represents the message which shall be prompted to the user.</param>
		/// <returns>Returns a <code>DialogResult</code>.</returns>
		public static DialogResult ShowQuestion(IWin32Window parentWindow, string message)
		{
			Control control = parentWindow as Control;
			if ((control != null) && control.InvokeRequired)
			{
				return (DialogResult)control.Invoke(
					new Func<DialogResult>(() => ShowQuestion(parentWindow, message)));
			}
			Factory.TechLogService.LogInformation(
				parentWindow.GetType(),
				message);
			return MessageBox.Show(
				parentWindow,
				message,
				ApplicationHelper.ProductLabel,
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question);
		}
	}
}
