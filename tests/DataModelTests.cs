/*
 * Unit tests for the report row and summary wrappers, update version parsing, configuration
 * sections and the role principal, built on stubs with no database. ReportTimeEntry and
 * ReportSummary take a time entry or summary plus optional user, project and country objects, and
 * derive amounts and display values from them. ReportDailySummary reads its month figures from a
 * ReportSummary. The configuration test depends on the test host's config file supplying the
 * application, reports and update sections.
 */
using System;
using System.Configuration;
using PrilaVia.Model.PublicHolidays;
using TellaLin.Dao.Projects;
using TellaLin.Dao.Security;
using TellaLin.Dao.TimeEntries;
using TellaLin.Dao.Users;
using TellaLin.UIDataModel.Reports;
using TellaLin.UIDataModel.Settings;
using TellaLin.UIDataModel.WebUpdate;
using Xunit;

namespace TellaLin.Tests
{
	/// <summary>
	/// Covers ReportTimeEntry, ReportSummary and ReportDailySummary, and the figures a
	/// TimeEntryStub derives from its type.
	/// </summary>
	public class ReportWrapperTests
	{
		/// <summary>
		/// Builds an entry whose break is given in hours in BreakTime100, so 0.5 means a half-hour
		/// break, as the first test's arithmetic shows.
		/// </summary>
		static TimeEntryStub Entry(DateTime logon, DateTime logoff, double breakHours)
		{
			TimeEntryStub entry = new TimeEntryStub();
			entry.LogonTime = logon;
			entry.LogoffTime = logoff;
			entry.BreakTime100 = breakHours;
			return entry;
		}

		[Fact]
		public void NetAndGrossAmountComeFromWorkTimeLessBreakPriceAndVat()
		{
			ProjectStub project = new ProjectStub();
			project.PricePerHour = 40.0;
			project.Vat = 19;
			TimeEntryStub entry = Entry(new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 2, 16, 0, 0), 0.5);
			// An eight-hour span less the 0.5 break gives 7.5 hours. Then 7.5 × 40 per hour is a
			// net 300. Vat 19 is read as a percentage, so gross is 300 × 1.19 = 357.
			ReportTimeEntry row = new ReportTimeEntry(entry, null, project, null, ViewingSystem.Decimal);

			Assert.Equal(7.5, row.WorkTime100, 6);
			Assert.Equal(300.0, row.NetAmount, 6);
			Assert.Equal(357.0, row.GrossAmount, 6);
			Assert.Equal(TimeSpan.FromHours(7.5), row.Worktime);
		}

		[Fact]
		public void TimesAreReadWithoutMilliseconds()
		{
			TimeEntryStub entry = Entry(new DateTime(2026, 3, 2, 10, 15, 30, 750), new DateTime(2026, 3, 2, 11, 0, 0, 5), 0);
			// Both times carry milliseconds (750 and 5), so the test shows they are cut off rather
			// than rounded: 10:15:30.750 stays at second 30.
			ReportTimeEntry row = new ReportTimeEntry(entry, null, null, null, ViewingSystem.Clock);

			Assert.Equal(new DateTime(2026, 3, 2, 10, 15, 30), row.LogonTime);
			Assert.Equal(new DateTime(2026, 3, 2, 11, 0, 0), row.LogoffTime);
			// The wrapped entry keeps its milliseconds; only the row's view of it drops them.
			Assert.Equal(750, entry.LogonTime.Millisecond);
		}

		[Fact]
		public void RowsWithoutUserProjectOrWorkdayShareOneStandIn()
		{
			// Passing null for user, project and workday makes both rows fall back on the same
			// shared default objects. A write through one row therefore shows up in the other, so
			// such rows are not independent.
			ReportTimeEntry first = new ReportTimeEntry(new TimeEntryStub(), null, null, null, ViewingSystem.Clock);
			ReportTimeEntry second = new ReportTimeEntry(new TimeEntryStub(), null, null, null, ViewingSystem.Clock);

			first.LogonName = "shared";
			first.ProjectName = "shared project";
			first.EstimatedWorkTime = 8;

			Assert.Equal("shared", second.LogonName);
			Assert.Equal("shared project", second.ProjectName);
			Assert.Equal(8, second.EstimatedWorkTime);

			// A summary without user or country still exposes a non-null User and an empty country
			// name.
			ReportSummary summary = new ReportSummary(new SummaryStub(), null, null, null);
			Assert.NotNull(summary.User);
			Assert.Equal(string.Empty, summary.CountryName);
		}

		[Fact]
		public void DailySummarySplitsOvertimeBySignAndCarriesPreviousMonth()
		{
			CountryStub country = new CountryStub();
			country.Name = "Germany";
			ReportSummary month = new ReportSummary(new SummaryStub(), new UserStub(), country, null);
			month.PreviousMonthOvertime = 12.5;
			month.PreviousMonthSickAsDays = 2;
			month.PreviousMonthRemainingLeaveAsDays = 10;

			DailyBasedSummaryStub plus = new DailyBasedSummaryStub();
			plus.Overtime = 2.5;
			plus.Date = new DateTime(2026, 3, 2);
			DailyBasedSummaryStub minus = new DailyBasedSummaryStub();
			minus.Overtime = -1.5;

			// Each daily row holds the month summary it was made from and reads the previous-month
			// figures and the country name from it.
			ReportDailySummary plusDay = new ReportDailySummary(month, plus);
			ReportDailySummary minusDay = new ReportDailySummary(month, minus);

			// Overtime is split by sign. The 2.5 goes only to AbsDailyOvertime, while -1.5 goes to
			// AbsDailyMinustime and keeps its minus sign despite the Abs name. The other column is
			// 0 in each case.
			Assert.Equal(2.5, plusDay.AbsDailyOvertime);
			Assert.Equal(0.0, plusDay.AbsDailyMinustime);
			Assert.Equal(0.0, minusDay.AbsDailyOvertime);
			Assert.Equal(-1.5, minusDay.AbsDailyMinustime);
			Assert.Equal(new DateTime(2026, 3, 2), plusDay.Date);
			Assert.Equal(12.5, plusDay.PreviousMonthOvertime);
			Assert.Equal(2, plusDay.PreviousMonthSickAsDays);
			Assert.Equal(10, plusDay.PreviousMonthRemainingLeaveAsDays);
			Assert.Equal("Germany", plusDay.CountryName);
		}

		[Fact]
		public void FiguresOfAnEntryFollowItsUse()
		{
			// A leave from 8:00 to 16:00 on the next day spans 32 hours, which Leave100 reports in
			// full. DurationAsDay 2 drives Days and LeaveAsDays.
			TimeEntryStub leave = Entry(new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 3, 16, 0, 0), 0);
			leave.Usage = TimeEntryType.Leave;
			leave.DurationAsDay = 2;

			Assert.True(leave.IsLeave);
			Assert.False(leave.IsWorkTime);
			Assert.Equal(2, leave.Days);
			Assert.Equal(2.0, leave.LeaveAsDays);
			Assert.Equal(32.0, leave.Leave100, 6);
			// The sick figures stay zero because the entry's Usage is Leave, so each figure
			// depends on the entry type and not only on its times.
			Assert.Equal(TimeSpan.Zero, leave.Sick);
			Assert.Equal(0.0, leave.SickAsDays);
		}
	}

	public class WebUpdateInfoTests
	{
		[Fact]
		public void ParsesEveryPartAndComparesFromTheMostSignificant()
		{
			// The version string is split on its dots into four numeric parts; the two URLs are
			// not checked here.
			WebUpdateInfo info = new WebUpdateInfo("Watcher", "2.0.3.7", "http://d", "http://i");
			Assert.Equal(2, info.Major);
			Assert.Equal(0, info.Minor);
			Assert.Equal(3, info.Build);
			Assert.Equal(7, info.Revision);

			Assert.Equal(1, info.CompareTo(new Version(1, 9, 9, 9)));
			Assert.Equal(0, info.CompareTo(new Version(2, 0, 3, 7)));
			Assert.Equal(-1, info.CompareTo(new Version(2, 0, 4, 0)));
			// System.Version(2, 0) leaves Build and Revision undefined (-1), and a two-part string
			// is expected to compare as greater than it rather than equal.
			Assert.Equal(1, new WebUpdateInfo("Watcher", "2.0", null, null).CompareTo(new Version(2, 0)));
		}

		[Fact]
		public void NonNumericVersionIsRefused()
		{
			// A part that is not a number makes the constructor throw FormatException.
			Assert.Throws<FormatException>(() => new WebUpdateInfo("Watcher", "2.x", null, null));
		}
	}

	public class ConfigurationSectionTests
	{
		[Fact]
		public void SectionsAreReadFromTheConfigFile()
		{
			// GetSection returns null for a section the config file does not declare, so these
			// casts depend on the test config file declaring all three sections.
			AppSettings app = (AppSettings)ConfigurationManager.GetSection(AppSettings.Section);
			Assert.Equal(AppBuildInfo.BetaBuild, app.BuildInfo);

			ReportsSection reports = (ReportsSection)ConfigurationManager.GetSection(ReportsSection.Section);
			Assert.Equal("reports.xml", reports.ReportDefinition);
			Assert.Equal(2, reports.Reports.Count);
			Assert.Equal("month.rdl", reports.Reports["month"].File);
			Assert.Equal("View,Admin", reports.Reports["month"].Roles);
			Assert.Equal(ReportType.UserBased, reports.Reports["users"].Type);
			// The reports collection's indexer returns null for an unknown name rather than
			// throwing.
			Assert.Null(reports.Reports["missing"]);

			WebUpdateSection update = (WebUpdateSection)ConfigurationManager.GetSection(WebUpdateSection.Section);
			Assert.Equal("http://127.0.0.1:18089/release.xml", update.Release);
			Assert.Equal("http://127.0.0.1:18090/beta.xml", update.Beta);
			// An update channel left out of the config file reads as null or empty, not as an
			// error.
			Assert.True(string.IsNullOrEmpty(update.Nightly));
		}
	}

	/// <summary>
	/// Checks role checks by name and by right, downgrading, and switching the identity.
	/// </summary>
	public class PrincipalTests
	{
		/// <summary>
		/// Builds a principal whose identity wraps the same user, so the logon user and the
		/// identity start out equal.
		/// </summary>
		static TellaLinPrincipal PrincipalWith(UserRights rights)
		{
			UserStub user = new UserStub();
			user.LogonName = "anna";
			user.Rights = rights;
			return new TellaLinPrincipal(user, new TellaLinIdentity(user));
		}

		[Fact]
		public void RolesAreLevelsByNameAndByRight()
		{
			// Rights act as levels: Administrator satisfies the View, Admin and TimeAdmin checks
			// but not NetworkAdministrator, and an unknown role name is refused.
			TellaLinPrincipal admin = PrincipalWith(UserRights.Administrator);
			Assert.True(admin.IsInRole("View"));
			Assert.True(admin.IsInRole("Admin"));
			Assert.True(admin.IsInRole(UserRights.TimeAdmin));
			Assert.False(admin.IsInRole(UserRights.NetworkAdministrator));
			Assert.False(admin.IsInRole("NoSuchRole"));

			TellaLinPrincipal viewer = PrincipalWith(UserRights.View);
			Assert.True(viewer.IsInRole("View"));
			Assert.False(viewer.IsInRole("Admin"));
			// None passes no role check, not even View.
			Assert.False(PrincipalWith(UserRights.None).IsInRole("View"));
		}

		[Fact]
		public void DowngradeOnlyLowersAndIdentityCanBeSwitched()
		{
			TellaLinPrincipal admin = PrincipalWith(UserRights.NetworkAdministrator | UserRights.Administrator);
			// Downgrading to View strips the Administrator right even though it was set as a flag.
			admin.DowngradePrincipal(UserRights.View);
			Assert.True(admin.IsInRole("View"));
			Assert.False(admin.IsInRole(UserRights.Administrator));
			// A later downgrade to a higher right is ignored, so rights only go down for the life
			// of the principal.
			admin.DowngradePrincipal(UserRights.Administrator);
			Assert.False(admin.IsInRole(UserRights.Administrator));

			UserStub other = new UserStub();
			// Replacing the identity changes the identity's UserId, but LogonUserId keeps the user
			// the principal was built with.
			admin.Identity = new TellaLinIdentity(other);
			Assert.Equal(other.Id, ((TellaLinIdentity)admin.Identity).UserId);
			Assert.NotEqual(other.Id, admin.LogonUserId);
		}
	}
}
