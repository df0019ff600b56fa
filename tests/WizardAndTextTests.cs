/*
 * Checks text lookup by owner and key, with culture fallback, and the wizard dialog's page flow
 * through Next, Back and Finish. The localisation tests switch the thread's UI culture only for
 * the length of one read. The wizard tests drive the dialog through its private click handlers and
 * read its current page and Back button by reflection.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PrilaVia.Windows;
using Xunit;

namespace TellaLin.Tests
{
	public class LocalizationTests
	{
		/// <summary>
		/// Lets a key be passed as an enum value; the reads below show it finds the same text as
		/// the string "Greeting".
		/// </summary>
		enum Keys
		{
			Greeting
		}

		/// <summary>
		/// The earlier culture is put back in finally, so a failing read cannot leave later tests
		/// in another culture.
		/// </summary>
		static string InCulture(string culture, Func<string> read)
		{
			CultureInfo before = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
			try
			{
				return read();
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = before;
			}
		}

		[Fact]
		public void TextsAreFoundByOwnerAndKeyWithCultureFallback()
		{
			ReadLocalization reader = Localization.Singleton.GetReader("LocalizationTest");

			// The owner is given as an instance, a type and a plain name, and all three resolve to
			// this class.
			Assert.Equal("Hello", InCulture("en-US", () => reader.GetRegisteredString(this, Keys.Greeting)));
			Assert.Equal("Hallo", InCulture("de-DE", () => reader.GetRegisteredString(typeof(LocalizationTests), "Greeting")));
			// de-AT and fr-FR show the fallback: Farewell reads as its English text, and an
			// unlisted culture gets the English greeting.
			Assert.Equal("Goodbye", InCulture("de-AT", () => reader.GetRegisteredString("LocalizationTests", "Farewell")));
			Assert.Equal("Hello", InCulture("fr-FR", () => reader.GetRegisteredString(this, "Greeting")));
		}

		[Fact]
		public void MissingKeyOwnerOrFileReadsAsTheKey()
		{
			// A missing key, an unknown owner or a missing text file each read back as the key
			// itself.
			Assert.Equal("Unknown", Localization.Singleton.GetReader("LocalizationTest").GetRegisteredString(this, "Unknown"));
			Assert.Equal("Greeting", Localization.Singleton.GetReader("LocalizationTest").GetRegisteredString("OtherOwner", "Greeting"));
			Assert.Equal("Greeting", Localization.Singleton.GetReader("NoSuchTexts").GetRegisteredString(this, Keys.Greeting));
		}

		[Fact]
		public void ShippedEnglishTextsAreRead()
		{
			Assert.Equal("Demo version", InCulture("en-GB", () => Localization.Singleton.GetReader("TpCommonDialogs").GetRegisteredString("ApplicationHelper", "Demo")));
		}
	}

	public class WizardTests
	{
		/// <summary>
		/// DoNextStep returns the page to show next. The counters record how often the dialog
		/// cancelled or finished this page.
		/// </summary>
		class Page : AssistentControl
		{
			public AssistentControl Next;
			public int Cancelled;
			public int Finished;

			public Page(string name)
			{
				this.Name = name;
				this.DoNextStep += () => this.Next;
				this.DoCancel += () => this.Cancelled++;
				this.DoFinish += () => this.Finished++;
			}
		}

		static void Click(AssistentDialog dialog, string handler)
		{
			typeof(AssistentDialog).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(dialog, new object[] { dialog, EventArgs.Empty });
		}

		static AssistentControl Current(AssistentDialog dialog)
		{
			return (AssistentControl)typeof(AssistentDialog).GetField("currentShownControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
		}

		static bool BackEnabled(AssistentDialog dialog)
		{
			return ((Button)typeof(AssistentDialog).GetField("cmdBack", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Enabled;
		}

		[Fact]
		public void NextBackAndFinishFollowThePages()
		{
			Page first = new Page("first");
			Page second = new Page("second");
			first.Next = second;
			using (AssistentDialog dialog = new AssistentDialog("TpFlow"))
			{
				dialog.StartAssistent(first, "Wizard");
				Assert.Same(first, Current(dialog));
				Assert.False(BackEnabled(dialog));

				Click(dialog, "OnNextClick");
				Assert.Same(second, Current(dialog));
				Assert.True(BackEnabled(dialog));

				// Going back cancels only the page being left, and the first page is not
				// cancelled.
				Click(dialog, "OnBackClick");
				Assert.Same(first, Current(dialog));
				Assert.Equal(1, second.Cancelled);
				Assert.Equal(0, first.Cancelled);
				Assert.False(BackEnabled(dialog));

				Click(dialog, "OnNextClick");
				Click(dialog, "OnFinishClick");
				Assert.Equal(1, second.Finished);
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}
		}

		[Fact]
		public void StartedAgainThePagesOfTheEarlierRunLeave()
		{
			Page first = new Page("first");
			Page second = new Page("second");
			first.Next = second;
			using (AssistentDialog dialog = new AssistentDialog("TpFlow"))
			{
				dialog.StartAssistent(first, "Wizard");
				Click(dialog, "OnNextClick");
				// Starting a new run must remove the earlier pages from the dialog, detach the
				// dialog's handlers from them and clear the Back history.
				dialog.StartAssistent(new Page("again"), "Wizard");
				Assert.False(dialog.Controls.Contains(second));
				Assert.Null(Ui.Field<Delegate>(second, "onCanFinishChanged"));
				Assert.Null(Ui.Field<Delegate>(first, "onIsNextStepEnabledChanged"));
				Assert.False(BackEnabled(dialog));
			}
		}

		[Fact]
		public void SamePageStaysWithoutHistoryAndNullEndsWithOk()
		{
			Page only = new Page("only");
			// A page that names itself as next stays without adding history. Once Next returns
			// null, the dialog ends with OK.
			only.Next = only;
			using (AssistentDialog dialog = new AssistentDialog("TpFlow"))
			{
				dialog.StartAssistent(only, "Wizard");
				Click(dialog, "OnNextClick");
				Assert.Same(only, Current(dialog));
				Assert.False(BackEnabled(dialog));
				Assert.NotEqual(DialogResult.OK, dialog.DialogResult);

				only.Next = null;
				Click(dialog, "OnNextClick");
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
			}
		}
	}
}
