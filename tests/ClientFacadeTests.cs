using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading;
using TellaLin.ClientFacade;
using TellaLin.UIDataModel.WebUpdate;
using Xunit;

namespace TellaLin.Tests
{
	public class WebUpdateTests
	{
		/// <summary>Serves one update document on 127.0.0.1:18089 while the action runs.</summary>
		static void Serving(string version, Action action)
		{
			// The listener starts before the thread, so the request is not missed, and the thread
			// answers one request. Stop makes a GetContext that is still waiting throw
			// HttpListenerException, which is swallowed so the thread ends; Join then waits up to
			// 5 seconds.
			using (HttpListener listener = new HttpListener())
			{
				listener.Prefixes.Add("http://127.0.0.1:18089/");
				listener.Start();
				Thread server = new Thread(() =>
				{
					try
					{
						HttpListenerContext context = listener.GetContext();
						byte[] body = Encoding.UTF8.GetBytes("<update application=\"TellaLin\" version=\"" + version + "\" download=\"http://127.0.0.1/setup\" info=\"http://127.0.0.1/news\"/>");
						context.Response.OutputStream.Write(body, 0, body.Length);
						context.Response.Close();
					}
					catch (HttpListenerException)
					{
					}
				});
				server.Start();
				action();
				listener.Stop();
				server.Join(5000);
			}
		}

		/// <summary>
		/// With 7 days between checks and the last check 8 days back, the test expects a check to
		/// be due.
		/// </summary>
		static void Due(WebUpdateCheckEnum check)
		{
			RegWebUpdate settings = (RegWebUpdate)ClientFactory.WebUpdateService.LoadWebUpdateSettings();
			settings.IsWebUpdateCheckActive = true;
			settings.WebUpdateCheckEnum = check;
			settings.TimeSpanInDaysBetweenCheck = 7;
			settings.LastWebUpdateCheck = DateTime.Now.AddDays(-8);
			settings.UseProxySettings = false;
			settings.Save();
		}

		[Fact]
		public void NewerVersionIsFoundEqualOrOlderIsNot()
		{
			// A version one major higher than the running assembly is expected to count as an
			// update, while the same version and 0.9 are not. In each round the check is expected
			// to clear the due state.
			Version running = typeof(WebUpdateService).Assembly.GetName().Version;
			foreach (var expectation in new[] {
				Tuple.Create(new Version(running.Major + 1, 0, 0, 0), true),
				Tuple.Create(running, false),
				Tuple.Create(new Version(0, 9, 0, 0), false) })
			{
				Due(WebUpdateCheckEnum.Release);
				Assert.True(ClientFactory.WebUpdateService.LoadWebUpdateSettings().NeedToCheckForUpdates);
				WebUpdateInfo info = null;
				WebUpdateCheckEnum result = WebUpdateCheckEnum.None;
				bool available = false;
				Serving(expectation.Item1.ToString(), () => available = ClientFactory.WebUpdateService.IsUpdateAvailable(out info, out result));
				Assert.Equal(expectation.Item2, available);
				Assert.Equal(expectation.Item1.ToString(), info.Version);
				Assert.Equal(WebUpdateCheckEnum.Release, result);
				Assert.False(ClientFactory.WebUpdateService.LoadWebUpdateSettings().NeedToCheckForUpdates);
			}
		}

		[Fact]
		public void CheckIsNotDueBeforeItsDaysOrWhenOff()
		{
			Due(WebUpdateCheckEnum.Release);
			RegWebUpdate settings = (RegWebUpdate)ClientFactory.WebUpdateService.LoadWebUpdateSettings();
			// Six days back is less than the 7-day gap, so no check is expected.
			settings.LastWebUpdateCheck = DateTime.Now.AddDays(-6);
			settings.Save();
			Assert.False(ClientFactory.WebUpdateService.LoadWebUpdateSettings().NeedToCheckForUpdates);

			Due(WebUpdateCheckEnum.Release);
			settings = (RegWebUpdate)ClientFactory.WebUpdateService.LoadWebUpdateSettings();
			// A switched-off check is expected not to be due, even 8 days back.
			settings.IsWebUpdateCheckActive = false;
			settings.Save();
			Assert.False(ClientFactory.WebUpdateService.LoadWebUpdateSettings().NeedToCheckForUpdates);
		}

		[Fact]
		public void UnreachableAddressReportsItsError()
		{
			// Nothing is served in this test, and the check is expected to throw WebException.
			Due(WebUpdateCheckEnum.Beta);
			WebUpdateInfo info;
			WebUpdateCheckEnum result;
			Assert.Throws<WebException>(() => ClientFactory.WebUpdateService.IsUpdateAvailable(out info, out result));
		}
	}

	public class LocalizationProviderTests
	{
		[Fact]
		public void ChosenCultureIsKept()
		{
			CultureInfo before = ClientFactory.LocalizationProvider.CurrentCultureInfo;
			try
			{
				ClientFactory.LocalizationProvider.CurrentCultureInfo = new CultureInfo("de-DE");
				// A new LocalizationProvider is expected to see the culture set through
				// ClientFactory, so the culture is kept outside any one instance.
				Assert.Equal("de-DE", new LocalizationProvider().CurrentCultureInfo.Name);
				ClientFactory.LocalizationProvider.CurrentCultureInfo = null;
				Assert.Null(ClientFactory.LocalizationProvider.CurrentCultureInfo);
			}
			finally
			{
				ClientFactory.LocalizationProvider.CurrentCultureInfo = before;
			}
		}
	}
}
