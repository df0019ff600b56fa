/*
 * Runs the service facade over a web connection to a SOAP server, started in process on the test
 * database, and compares the results with the direct database connection. Web builds the
 * connection settings for one port; each test uses a port of its own. Dispose restores the
 * configuration after every test. Tests that set Factory.OnConnectionFailed clear it in finally,
 * so a handler never carries over to a later test.
 */
using System;
using System.Threading;
using TellaLin.Dao;
using TellaLin.Dao.Licensing;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Interfaces.Core;
using TellaLin.WebServer;
using Xunit;

namespace TellaLin.Tests
{
	/// <summary>The services on a web connection (TPWDB20) to the stand-in web server.</summary>
	public class WebConnectionTests : IDisposable
	{
		/// <summary>
		/// xUnit calls this after each test, because it creates one instance per test.
		/// </summary>
		public void Dispose()
		{
			TestSetup.RestoreConfiguration();
		}

		/// <summary>
		/// The alias and password match those the servers are started with. ConnectionString is
		/// built from QualifiedUrl, so it is set last, after Url and ExtendWebServiceUrl.
		/// </summary>
		static TellaLinConnection Web(int port)
		{
			TellaLinConnection web = new TellaLinConnection();
			web.TpDatabaseType = TpDatabaseType.TPWDB20;
			web.Url = "http://127.0.0.1:" + port;
			web.ExtendWebServiceUrl = "TellaLin";
			web.DbAlias = "Test";
			web.Password = "secret";
			web.UserName = Environment.UserName;
			web.ConnectionString = web.QualifiedUrl + "/" + web.DbAlias;
			return web;
		}

		[Fact]
		public void CallsOverTheWebReturnWhatTheLocalServiceReturns()
		{
			TestDatabase db = new TestDatabase();
			using (new SoapServer(18095, db.Connection.ConnectionString, "Test", "secret"))
			{
				TellaLinConnection web = Web(18095);
				IUser user = Factory.UserService.LoadUser(web, db.User.Id);
				Assert.Equal(db.User.LogonName, user.LogonName);
				Assert.Equal(db.User.Rights, user.Rights);
				Assert.Equal(db.User.Id, Factory.UserService.GetCurrentUser(web).Id);
				Assert.Equal("Alpha", Factory.ProjectService.GetProjectName(web, db.Alpha.Id));
				// The range from today to tomorrow is expected to give two work day models.
				Assert.Equal(2, Factory.WorkModelService.GetWorkDayModels(web, db.User.Id, DateTime.Today, DateTime.Today.AddDays(1)).Count);

				// Logging is started over the web and read back through both connections, since
				// both reach the same database.
				Factory.TimeEntryLoggingService.StartWorkTimeLogging(web, db.User.Id, db.Alpha.Id, "Design");
				Assert.Equal("Alpha", Factory.TimeEntryLoggingService.LoadActiveTimeEntry(db.Connection, db.User.Id).ProjectName);
				Assert.Equal("Design", Factory.TimeEntryLoggingService.LoadActiveTimeEntry(web, db.User.Id).Description);

				int daysLeft;
				// A fresh database is in the demo state; the days-left value is not checked.
				Assert.Equal(LicensingState.Demo, Factory.TpClientLicensingService.GetLicensingState(web, db.User.Id, out daysLeft));
			}
		}

		[Fact]
		public void ProjectsCrossTheWebWithTheirTasks()
		{
			TestDatabase db = new TestDatabase();
			using (new SoapServer(18101, db.Connection.ConnectionString, "Test", "secret"))
			{
				TellaLinConnection web = Web(18101);
				IProject alpha = Factory.ProjectService.SearchActiveProjects(web, null).Find(p => p.ProjectName == "Alpha");
				// Alpha's tasks arrive in the order Build, Design. A task added on the web side
				// and saved must appear in the database as the third task.
				Assert.Equal(new[] { "Build", "Design" }, alpha.TaskList.ConvertAll(t => t.Description).ToArray());

				TaskStub task = new TaskStub();
				task.Description = "Review";
				alpha.TaskList.Add(task);
				Factory.ProjectService.SaveProject(web, alpha);
				Assert.Equal(new[] { "Build", "Design", "Review" }, Factory.ProjectService.LoadProject(db.Connection, db.Alpha.Id).TaskList.ConvertAll(t => t.Description).ToArray());
			}
		}

		[Fact]
		public void LoadedUserSavedUnchangedKeepsHisWorkModels()
		{
			TestDatabase db = new TestDatabase();
			// A second work model is copied from the default and saved, so the user has a default
			// model and one more in his list.
			IWorkModel later = Factory.WorkModelService.CopyWorkModel(db.User.DefaultWorkModel);
			db.User.WorkModels.Add(later);
			Factory.UserService.SaveUser(db.Connection, db.User);
			using (new SoapServer(18102, db.Connection.ConnectionString, "Test", "secret"))
			{
				// The local connection goes first, then the web one. A save of the unchanged user
				// must leave exactly one user row with the default model and one list entry, so a
				// duplicate from either save fails the counts.
				foreach (TellaLinConnection connection in new[] { db.Connection, Web(18102) })
				{
					IUser loaded = Factory.UserService.LoadUser(connection, db.User.Id);
					Assert.Equal(db.User.DefaultWorkModel.Monday.Id, loaded.DefaultWorkModel.Monday.Id);
					Assert.Equal(new[] { later.Id }, loaded.WorkModels.ConvertAll(m => m.Id).ToArray());
					Factory.UserService.SaveUser(connection, loaded);
					Assert.Equal(1, db.Select("SELECT ID FROM TP_ANWENDER WHERE DEFAULT_WORKMODEL = @p1", db.User.DefaultWorkModel.Id).Rows.Count);
					Assert.Equal(1, db.Select("SELECT PROPERTY FROM TP_ANWENDER_WORKMODELLIST WHERE PARENTOBJECT = @p1", db.User.Id).Rows.Count);
				}
			}
		}

		[Fact]
		public void ExceptionOnTheServerArrivesAsItsOwnType()
		{
			TestDatabase db = new TestDatabase();
			using (new SoapServer(18096, db.Connection.ConnectionString, "Test", "secret"))
			{
				// A method the web side does not offer arrives as MethodNotAvailableException, and
				// a wrong password as a TellaLinException.
				Assert.Throws<MethodNotAvailableException>(() => Factory.ProjectService.GetDefaultProjectId(Web(18096)));
				TellaLinConnection wrongPassword = Web(18096);
				wrongPassword.Password = "guess";
				Assert.Throws<TellaLinException>(() => Factory.UserService.LoadUser(wrongPassword, db.User.Id));
			}
		}

		[Fact]
		public void RefusedConnectionGoesToTheHandlerAndIsTriedAgain()
		{
			TestDatabase db = new TestDatabase();
			SoapServer server = null;
			int failures = 0;
			// No server listens at first. The handler counts the failure, checks its type, starts
			// the server and returns true to ask for a retry, so the load succeeds after exactly
			// one failure.
			Factory.OnConnectionFailed = (connection, exception, wait) =>
			{
				failures++;
				Assert.IsType<TellaLin.Interfaces.WebServiceProvider.TellaLinWebException>(exception);
				server = new SoapServer(18097, db.Connection.ConnectionString, "Test", "secret");
				return true;
			};
			try
			{
				Assert.Equal(db.User.LogonName, Factory.UserService.LoadUser(Web(18097), db.User.Id).LogonName);
				Assert.Equal(1, failures);

				server.Dispose();
				// With the server gone and a handler that declines the retry, the web exception
				// reaches the caller.
				Factory.OnConnectionFailed = (connection, exception, wait) => false;
				Assert.Throws<TellaLin.Interfaces.WebServiceProvider.TellaLinWebException>(() => Factory.UserService.LoadUser(Web(18097), db.User.Id));
			}
			finally
			{
				Factory.OnConnectionFailed = null;
			}
		}

		[Fact]
		public void WebCallsGoOnAfterTheFailureDialogWasAnsweredRetry()
		{
			TestDatabase db = new TestDatabase();
			SoapServer server = null;
			// Binds the helper's private static failure handler, which shows a dialog to the user.
			Factory.OnConnectionFailed = (ConnectionFailed)Delegate.CreateDelegate(typeof(ConnectionFailed),
				typeof(TellaLin.Xtras.TellaLinHelper).GetMethod("OnConnectionFailed", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
			try
			{
				int loaded = 0;
				// The worker loads the user 20 times. Its first call fails and waits on the
				// dialog, and any exception only ends the loop early, which the count of 20 then
				// catches.
				Thread calls = new Thread(() =>
				{
					try
					{
						for (; loaded < 20; loaded++)
							Factory.UserService.LoadUser(Web(18098), db.User.Id);
					}
					catch (Exception)
					{
					}
				});
				int answered = Ui.Answering(() =>
				{
					calls.Start();
					DateTime until = DateTime.Now.AddSeconds(60);
					// The test thread pumps messages while it waits, so the failure dialog can be
					// shown and answered. The wait ends after 60 seconds at most.
					while (!calls.Join(50) && DateTime.Now < until)
						System.Windows.Forms.Application.DoEvents();
				}, failure =>
				{
					server = new SoapServer(18098, db.Connection.ConnectionString, "Test", "secret");
					Ui.Click(failure, "Retry");
				});
				Assert.Equal(1, answered);
				Assert.Equal(20, loaded);
			}
			finally
			{
				Factory.OnConnectionFailed = null;
				if (server != null)
					server.Dispose();
			}
		}

		[Fact]
		public void CallWaitingForItsConnectionHoldsUpNoOtherConnection()
		{
			TestDatabase db = new TestDatabase();
			ManualResetEvent failing = new ManualResetEvent(false), release = new ManualResetEvent(false);
			// The handler signals that a call has failed, then blocks until the test releases it,
			// holding that call in its failure handling.
			Factory.OnConnectionFailed = (connection, exception, wait) => { failing.Set(); release.WaitOne(); return false; };
			try
			{
				using (new SoapServer(18099, db.Connection.ConnectionString, "Test", "secret"))
				{
					// Nothing listens on the port of these calls. The first blocks in the handler,
					// and a second call to the same address is started behind it.
					ThreadStart down = () => { try { Factory.UserService.LoadUser(Web(18100), db.User.Id); } catch (Exception) { } };
					new Thread(down).Start();
					Assert.True(failing.WaitOne(30000));
					new Thread(down).Start();
					Thread.Sleep(500);

					// A call to the running server must finish within ten seconds while the other
					// calls are held.
					Thread other = new Thread(() => { try { Factory.UserService.LoadUser(Web(18099), db.User.Id); } catch (Exception) { } });
					other.Start();
					Assert.True(other.Join(10000));
				}
			}
			finally
			{
				// Releasing in finally frees the blocked handler threads even if an assertion
				// failed.
				release.Set();
				Factory.OnConnectionFailed = null;
			}
		}
	}
}
