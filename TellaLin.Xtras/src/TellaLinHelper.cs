/*
 * Prepares a Windows Forms client to run, switches it between databases, and checks its licenses.
 * StartApplication calls Initialize, which configures log4net from logging.config, sets the locale
 * directory and UI culture, hooks the connection-failure callback and installs a fallback
 * principal. It then calls CheckForUpdates and finally the caller's run delegate.
 * CreateNewConnection and EstablishNewConnection run a wizard on a clone of the current
 * connection, then either adopt the clone or restore the previous connection and user as the
 * thread principal. CheckLicense maps a licensing state to a warning, a user registration or a
 * reduction of the principal's rights. Two static flags make a successful initialization, and the
 * expiry warning, happen at most once per process.
 */
using System;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;
using System.Security;
using System.Security.Principal;

using log4net;

using PrilaVia.Windows;

using TellaLin.Interfaces;
using TellaLin.Dao;
using TellaLin.Dao.Security;
using TellaLin.Dao.Users;
using TellaLin.Dao.Licensing;
using TellaLin.Interfaces.Core;
using TellaLin.Utils;
using TellaLin.Facade;
using TellaLin.ClientFacade;
using TellaLin.CommonDialogs;
using TellaLin.Flow;
using TellaLin.Flow.OpenDatabase;
using TellaLin.Flow.CreateDatabase;
using TellaLin.Flow.WebUpdate;
using TellaLin.UIDataModel;
using TellaLin.UIDataModel.WebUpdate;

namespace TellaLin.Xtras
{
    public class TellaLinHelper
    {
        /// <summary>
        /// Callback that starts the application's own work, typically its message loop;
        /// StartApplication calls it last, after setup and the update check.
        /// </summary>
        public delegate void ApplicationRunDelegate();

        /// <summary>
        /// Member names double as keys into the "TpCommonDialogs" localization reader, looked up
        /// under the ApplicationHelper type.
        /// </summary>
        enum Resources
        {
            OpenDatabase,
            CreateNewDatabase,
            CheckForUpdates,
            TestLicense
        }

        /// <summary>
        /// ProductName values of test hosts; when the process runs under one of them, Initialize
        /// treats it as a test run.
        /// </summary>
        const String NUNIT = "NUnit";
        const String NANT = "NAnt";
        /// <summary>
        /// Set only at the end of a successful Initialize, so an exception partway through leaves
        /// it false and the next call repeats the whole setup.
        /// </summary>
        static bool isInitialized;
        /// <summary>
        /// Never reset in this class, so the near-expiry notice in CheckLicense appears at most
        /// once per process, whatever the connection or user.
        /// </summary>
        static bool licenseExpiredShowed;

        /// <summary>
        /// Any exception from setup, the update check or the run delegate ends here and is shown
        /// with no owner window and no title, so the method itself never throws it on.
        /// </summary>
        public static void StartApplication(ApplicationRunDelegate runApplication)
        {
            try
            {
                // Visual style settings must be made before the first window is created, so they
                // come ahead of Initialize, which may show the language dialog.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Runs before the update check so that logging, the locale directory, the UI
                // culture and the principal are in place before the check and the application use
                // them.
                Initialize();

                CheckForUpdates();

                runApplication();
            }
            catch (Exception ex)
            {
                TellaLin.Utils.ApplicationHelper.ShowException(null, null, ex);
            }
        }

        /// <summary>
        /// Fetched again from the localization singleton on every access; nothing is cached here.
        /// </summary>
        private static ReadLocalization Reader
        {
            get { return Localization.Singleton.GetReader("TpCommonDialogs"); }
        }

        /// <summary>
        /// The stored web-update settings decide whether any network check happens at all; when
        /// they say no, the method returns without touching the localization reader.
        /// </summary>
        public static void CheckForUpdates()
        {
            IRegWebUpdate regWebUpdate = ClientFactory.WebUpdateService.LoadWebUpdateSettings();
            if (!regWebUpdate.NeedToCheckForUpdates) return;

            // Read outside the try block so the catch can reuse it as the error title; if this
            // lookup throws, the exception goes to the caller, which from StartApplication means
            // the generic handler.
            String title = Reader.GetRegisteredString(typeof(Utils.ApplicationHelper), Resources.CheckForUpdates);

            try
            {
                bool isUpdateAvailable;
                WebUpdateInfo info;
                WebUpdateCheckEnum result;
                // info and result describe the update that was found and are passed unchanged to
                // the wizard page; when no update is available, they are ignored.
                isUpdateAvailable = ClientFactory.WebUpdateService.IsUpdateAvailable(out info, out result);

                if (!isUpdateAvailable) return;

                AssistentDialog dialog = new AssistentDialog("TpFlow");
                dialog.StartAssistent(new WebUpdateFoundControl(info, result), title);

                // Modal, so the application does not start until the update wizard is closed.
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                // Failures while checking are shown and swallowed, so a failed update check never
                // stops the startup sequence.
                ApplicationHelper.ShowException(null, title, ex);
            }
        }

        public static void Initialize()
        {
            // The flag is read before the lock is taken, so a call after a successful
            // initialization returns without locking.
            if (TellaLinHelper.isInitialized) return;

            lock (typeof(TellaLinHelper))
            {
                Console.WriteLine("Initialize : " + Application.ProductName);

                bool isTestingApp = (Application.ProductName == TellaLinHelper.NUNIT || Application.ProductName == TellaLinHelper.NANT);

                // Under a test host, ExecutablePath points into the host's folder, so the working
                // directory is used to find logging.config and the locale folder instead.
                String appDirectory = isTestingApp ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(Application.ExecutablePath);

                // Registered before anything else can open a connection, so every connection
                // failure reported by the facade goes to the dialog-based handler below.
                TellaLin.Facade.Factory.OnConnectionFailed = new ConnectionFailed(OnConnectionFailed);

                String logFileName = appDirectory + "\\logging.config";
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, the loader fetches no external DTDs or entities referenced by
                // the file; a missing logging.config still makes Load throw, ending Initialize.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(logFileName);
                // The returned node is part of xmlDocument and already has its file tokens
                // replaced; null means the file has no configuration/log4net element, and then
                // log4net is left unconfigured.
                XmlElement preparedConfigNode = TellaLinHelper.GetPreparedConfigNode(xmlDocument);
                if (preparedConfigNode == null)
                    Trace.WriteLine("No valid configuration file found (logging.config).");
                else
                    log4net.Config.XmlConfigurator.Configure(preparedConfigNode);

                PrilaVia.Windows.Localization.BaseDirectoryReader = appDirectory + "\\locale";

                // A null culture means no language has been stored yet, as on a first run.
                CultureInfo culture = ClientFactory.LocalizationProvider.CurrentCultureInfo;

                if (culture == null)
                {
                    LanguageSelection languageSelection = new LanguageSelection();
                    // Test runs never show the dialog; they, and an interactive user who cancels
                    // it, get the operating system's UI culture, which is also stored in the
                    // provider for later runs.
                    if (!isTestingApp && languageSelection.ShowDialog() == DialogResult.OK)
                        culture = ClientFactory.LocalizationProvider.CurrentCultureInfo;
                    else
                        culture = ClientFactory.LocalizationProvider.CurrentCultureInfo = CultureInfo.CurrentUICulture;
                }

                // Set on the current thread only, after the choice above, so later localized
                // lookups on this thread use the selected language.
                Thread.CurrentThread.CurrentUICulture = culture;

                TellaLinPrincipal principal = Thread.CurrentPrincipal as TellaLinPrincipal;

                // When no TellaLinPrincipal is set yet, a stub user named "default" with
                // NetworkAdministrator and Administrator rights becomes the principal.
                // SetThreadPrincipal makes it the default for threads created later in this
                // AppDomain, and the assignment below covers the current thread.
                if (principal == null)
                {
                    IUser user = new UserStub();
                    user.LogonName = "default";
                    user.Rights = UserRights.NetworkAdministrator | UserRights.Administrator;

                    principal = new TellaLinPrincipal(
                        user,
                        new TellaLinIdentity(user)
                        );

                    AppDomain.CurrentDomain.SetThreadPrincipal(principal);
                    Thread.CurrentPrincipal = principal;
                }

                TellaLinHelper.isInitialized = true;
            }
        }

        /// <summary>
        /// Runs ConnectionFailureDialog.Run on a thread-pool thread through BeginInvoke, then
        /// blocks the calling thread in EndInvoke until it finishes, returning its result. An
        /// exception thrown by Run is rethrown here by EndInvoke.
        /// </summary>
        private static bool OnConnectionFailed(string connection, Exception exception, AutoResetEvent autoResetEvent)
        {
            ConnectionFailureDialog.FailureThreadDelegate handler =
                new ConnectionFailureDialog.FailureThreadDelegate(ConnectionFailureDialog.Run);

            IAsyncResult result = handler.BeginInvoke(connection, exception, autoResetEvent, null, null);

            return handler.EndInvoke(result);
        }

        /// <summary>
        /// Shows a dialog in which connection information may be edited
        /// </summary>
        public static ITellaLinConnection CreateNewConnection(
            IWin32Window parentWindow,
            ITellaLinConnection originalConnection)
        {
            AssistentDialog aDialog = new AssistentDialog("TpFlow");

            String title = Reader.GetRegisteredString(typeof(Utils.ApplicationHelper), Resources.CreateNewDatabase);
            // The wizard edits this clone, which it receives through the dialog's Tag, so
            // originalConnection stays unchanged unless the clone is adopted.
            ITellaLinConnection connection = PrilaVia.Utils.ObjectHelper.Clone<TellaLinConnection, ITellaLinConnection>(originalConnection);
            
            // Read before the wizard changes the principal. identity.Value throws when no identity
            // is set; on the cancel and the no-rights path that is caught and logged.
            Guid? identity = Utils.ApplicationHelper.Identity;

            aDialog.Tag = connection;

            aDialog.StartAssistent(new CreateWelcomeControl(), title);
            if (parentWindow != null)
                aDialog.ShowDialog(parentWindow);
            else
                aDialog.ShowDialog();

            Boolean result = (aDialog.DialogResult == DialogResult.OK);

            // Failure
            if (!result)
            {
                // Re-login User or Try Previous
                if (originalConnection != null)
                {
                    try
                    {
                        // The return value is not used; the call serves as a reachability probe
                        // whose exception skips the restore and lands in the warning log.
                        Facade.Factory.DatabaseProvider.IsDatabaseAvailable(originalConnection);

                        IUser oldUser = Facade.Factory.UserService.LoadUser(originalConnection, identity.Value);

                        ApplicationHelper.InitTellaLinPrincipal(originalConnection);
                        ApplicationHelper.SetTellaLinIdentity(originalConnection, oldUser);
                    }
                    catch (Exception ex)
                    {
                        Facade.Factory.TechLogService.LogWarning(typeof(TellaLinHelper), ex.Message);
                    }
                }

                // Returned even when the restore failed; it is null when the method was called
                // without a previous connection.
                return originalConnection;
            }
            //Success.. changed database
            else
            {
                Facade.Factory.TechLogService.LogMethodInvocation(typeof(ApplicationHelper),
                    "CreateNewConnection");

                // The principal is rebuilt for the new database before the check, so the rights
                // tested are those the user holds in that database.
                ApplicationHelper.InitTellaLinPrincipal(connection);
                TellaLinPrincipal principal = Thread.CurrentPrincipal as TellaLinPrincipal;
                // Opening succeeds only for Administrators of the new database; any other outcome
                // restores the previous user and discards the wizard's connection.
                result = principal != null && principal.IsInRole(UserRights.Administrator);

                if (!result)
                {
                    Facade.Factory.TechLogService.LogWarning(typeof(ApplicationHelper), "CreateNewConnection", "User has no access rights");

                    if (originalConnection != null)
                    {
                        try
                        {
                            // Unlike the cancel path, no availability probe runs first; a failed
                            // load or restore is only logged.
                            IUser oldUser = Facade.Factory.UserService.LoadUser(originalConnection, identity.Value);

                            ApplicationHelper.InitTellaLinPrincipal(originalConnection);
                            ApplicationHelper.SetTellaLinIdentity(originalConnection, oldUser);
                        }
                        catch (Exception ex)
                        {
                            Facade.Factory.TechLogService.LogWarning(typeof(TellaLinHelper), ex.Message);
                        }
                    }

                    return originalConnection;
                }

                return connection;
            }
        }

        /// <summary>
        /// Shows a dialog in which connection information may be edited
        /// </summary>
        public static ITellaLinConnection EstablishNewConnection(
            IWin32Window parentWindow,
            ITellaLinConnection originalConnection)
        {
            AssistentDialog aDialog = new AssistentDialog("TpFlow");
            ITellaLinConnection connection = PrilaVia.Utils.ObjectHelper.Clone<TellaLinConnection, ITellaLinConnection>(originalConnection);
            Guid? identity = Utils.ApplicationHelper.Identity;

            // The key is passed as the enum member's name string, not as the enum value used by
            // the other lookups.
            String title = Reader.GetRegisteredString(typeof(Utils.ApplicationHelper), Resources.OpenDatabase.ToString());

            aDialog.Tag = connection;

            aDialog.StartAssistent(new WelcomeControl(), title);
            if (parentWindow != null)
                aDialog.ShowDialog(parentWindow);
            else
                aDialog.ShowDialog();

            Boolean result = (aDialog.DialogResult == DialogResult.OK);

            // Failure
            if (!result)
            {
                // Re-login User or Try Previous
                if (originalConnection != null)
                {
                    try
                    {
                        Facade.Factory.DatabaseProvider.IsDatabaseAvailable(originalConnection);

                        IUser oldUser = Facade.Factory.UserService.LoadUser(originalConnection, identity.Value);

                        ApplicationHelper.InitTellaLinPrincipal(originalConnection);
                        ApplicationHelper.SetTellaLinIdentity(originalConnection, oldUser);
                    }
                    catch (Exception ex)
                    {
                        Facade.Factory.TechLogService.LogWarning(typeof(TellaLinHelper), ex.Message);
                    }
                }

                return originalConnection;
            }
            //Success.. changed database
            else
            {
                Facade.Factory.TechLogService.LogMethodInvocation(typeof(ApplicationHelper),
                    "EstablishNewConnection");

                ApplicationHelper.InitTellaLinPrincipal(connection);
                TellaLinPrincipal principal = Thread.CurrentPrincipal as TellaLinPrincipal;
                // Any principal of the expected type is accepted here, without the Administrator
                // check that CreateNewConnection applies.
                result = (principal != null);

                if (!result)
                {
                    Facade.Factory.TechLogService.LogWarning(typeof(ApplicationHelper), "EstablishNewConnection", "User has no access rights");

                    if (originalConnection != null)
                    {
                        try
                        {
                            // Restores the previous database and user as on cancel, including the
                            // availability probe; any exception is logged and the previous
                            // connection is still returned.
                            Facade.Factory.DatabaseProvider.IsDatabaseAvailable(originalConnection);

                            IUser oldUser = Facade.Factory.UserService.LoadUser(originalConnection, identity.Value);

                            ApplicationHelper.InitTellaLinPrincipal(originalConnection);
                            ApplicationHelper.SetTellaLinIdentity(originalConnection, oldUser);
                        }
                        catch (Exception ex)
                        {
                            Facade.Factory.TechLogService.LogWarning(typeof(TellaLinHelper), ex.Message);
                        }
                    }

                    return originalConnection;
                }

                return connection;
            }
        }
        /// <summary>
        /// Returns the log4net element of the loaded document after replacing "%ts%" and "%app%" in
        /// every appender's file value attribute. For example, with ProductName "App",
        /// "logs\%app%.log" becomes "logs\App.log". The edit changes the document in place.
        /// </summary>
        private static XmlElement GetPreparedConfigNode(XmlDocument xml)
        {
            if (xml == null) return null;

            // The timestamp is computed once, so every appender file in this run gets the same
            // value; "HH" is the 24-hour clock, so runs twelve hours apart get their own files.
            String tsValue = DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
            XmlElement configNode = (XmlElement)xml.SelectSingleNode(@"/configuration/log4net");
            if (configNode == null) return null;
            XmlNodeList appenders = configNode.SelectNodes(@"appender/file");

            // Appenders without a file child are left untouched, and a configuration with none is
            // still returned for log4net to use.
            if (appenders == null) return configNode;

            foreach (XmlElement appender in appenders)
            {
                String value = appender.GetAttribute("value");
                value = value.Replace("%ts%", tsValue);
                value = value.Replace("%app%", Application.ProductName);
                appender.SetAttribute("value", value);
            }

            return configNode;
        }

        public static void CheckLicense(IWin32Window parent, ITellaLinConnection connection, Guid userId,
            Interfaces.LicensingService.ILicensingService licensingService, UserRights downgradeTo)
        {
            // RegisterUsers takes a list, so the single user is wrapped in one here.
            List<Guid> userIds = new List<Guid>();
            userIds.Add(userId);

            try
            {
                Int32 daysToExpire;
                // daysToExpire is used only in the CentralLicensed case.
                LicensingState result = licensingService.GetLicensingState(connection, userId, out daysToExpire);

                switch (result)
                {
                    case LicensingState.Demo:
                        break;
                    case LicensingState.CentralLicensed:
                        // A value of 15 shows the notice and 16 does not; zero and negative values
                        // also qualify, but only the first qualifying call in the process shows
                        // it.
                        if (daysToExpire <= 15 && !licenseExpiredShowed)
                        {
                            ApplicationHelper.ShowInformation(parent, Reader, Resources.TestLicense, ApplicationHelper.ProductLabel, daysToExpire.ToString());
                            licenseExpiredShowed = true;
                        }
                        break;
                    case LicensingState.NewUser:
                        // First sighting of this user: the user is registered, and no message is
                        // shown and no rights are changed.
                        licensingService.RegisterUsers(connection, userIds);
                        break;
                    case LicensingState.CentralExpired:
                    case LicensingState.UserExpired:
                        // Thrown so that both expired states share the catch below, which shows
                        // the error and reduces the principal's rights.
                        throw new Interfaces.LicensingService.LicenseExpiredException();
                    case LicensingState.UserLicensed:
                        // A per-user license leads straight to reduced rights, without any
                        // message.
                        ApplicationHelper.DowngradePrincipal(downgradeTo);
                        break;
                    default:
                        // States not covered above are logged only, leaving the principal
                        // unchanged.
                        Facade.Factory.TechLogService.LogUndefinedState(typeof(TellaLinHelper), "CheckLicense", result);
                        break;
                }
            }
            catch (Interfaces.LicensingService.LicenseExpiredException ex)
            {
                ApplicationHelper.ShowException(parent, null, ex);
                ApplicationHelper.DowngradePrincipal(downgradeTo);
            }
            catch (Interfaces.LicensingService.NoUserLicenseLeftException ex)
            {
                ApplicationHelper.ShowException(parent, null, ex);
                ApplicationHelper.DowngradePrincipal(downgradeTo);
            }
            catch (Interfaces.LicensingService.ApplicationLicenseException ex)
            {
                ApplicationHelper.ShowException(parent, null, ex);
                ApplicationHelper.DowngradePrincipal(downgradeTo);
            }
        }
    }
}
