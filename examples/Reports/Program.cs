/*
 * Feeds stub entities into the report row types and prints their computed fields. It then lists
 * the reports declared in the application config's reports section. A ReportTimeEntry combines a
 * time entry with its user, project and workday under a viewing system. A ReportSummary wraps a
 * month's summary, and ReportDailySummary rows are built from it day by day. Null user, project
 * and workday are also passed to show what a row yields then.
 */
using System;
using System.Configuration;
using PrilaVia.Model.PublicHolidays;
using TellaLin.Dao.Projects;
using TellaLin.Dao.TimeEntries;
using TellaLin.Dao.Users;
using TellaLin.UIDataModel.Reports;
using TellaLin.Utils;

namespace ReportsExample
{
	/// <summary>
	/// Builds report rows as a report's caller hands them in and prints what a report shows.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			UserStub user = new UserStub();
			user.LogonName = "anna";
			user.UserName = "Anna Example";
			ProjectStub project = new ProjectStub();
			project.ProjectName = "Alpha";
			project.PricePerHour = 40;
			project.Vat = 19;
			WorkdayStub workday = new WorkdayStub();
			workday.EstimatedWorkTime = 8;

			TimeEntryStub entry = new TimeEntryStub();
			// The 250 milliseconds appear only through the fff in the first format string, which
			// prints LogonTime to the millisecond.
			entry.LogonTime = new DateTime(2026, 3, 2, 8, 0, 0, 250);
			entry.LogoffTime = new DateTime(2026, 3, 2, 16, 0, 0);
			entry.BreakTime100 = 0.5;
			entry.Description = "Design";
			ReportTimeEntry row = new ReportTimeEntry(entry, user, project, workday, ViewingSystem.Decimal);
			Console.WriteLine("{0} {1} {2} {3:HH:mm:ss.fff}-{4:HH:mm}: work {5:0.00} h, net {6:0.00}, gross {7:0.00}, planned {8} h",
				row.UserName, row.ProjectName, row.Description, row.LogonTime, row.LogoffTime, row.WorkTime100, row.NetAmount, row.GrossAmount, row.EstimatedWorkTime);

			TimeEntryStub unassigned = new TimeEntryStub();
			unassigned.LogonTime = new DateTime(2026, 3, 3, 9, 0, 0);
			unassigned.LogoffTime = new DateTime(2026, 3, 3, 10, 0, 0);
			// User, project and workday are all null here, so the printed logon name, project name
			// and net amount show the row's output for missing links.
			ReportTimeEntry bare = new ReportTimeEntry(unassigned, null, null, null, ViewingSystem.Clock);
			Console.WriteLine("entry without user or project: user '{0}', project '{1}', net {2:0.00}", bare.LogonName, bare.ProjectName, bare.NetAmount);

			SummaryStub march = new SummaryStub();
			march.Month = 3;
			march.Year = 2026;
			march.Overtime = 1.5;
			CountryStub country = new CountryStub();
			country.Name = "Germany";
			ReportSummary month = new ReportSummary(march, user, country, null);
			// Set after construction and before the daily rows are built from month. Each daily
			// row then prints its own PreviousMonthOvertime.
			month.PreviousMonthOvertime = 4;
			Console.WriteLine("summary {0:yyyy-MM} of {1} in {2}: overtime {3}, previous month {4}", month.Date, month.UserName, month.CountryName, month.Overtime, month.PreviousMonthOvertime);
			foreach (double overtime in new[] { 0.5, -1.0 })
			{
				DailyBasedSummaryStub day = new DailyBasedSummaryStub();
				// Positive overtime lands on the 2nd and negative on the 3rd, so 0.5 prints for
				// 2026-03-02 and -1.0 for 2026-03-03. Both rows print the Abs overtime and
				// minus-time properties.
				day.Date = new DateTime(2026, 3, overtime > 0 ? 2 : 3);
				day.Overtime = overtime;
				ReportDailySummary daily = new ReportDailySummary(month, day);
				Console.WriteLine("  {0:yyyy-MM-dd}: overtime {1}, minus time {2}, previous month {3}", daily.Date, daily.AbsDailyOvertime, daily.AbsDailyMinustime, daily.PreviousMonthOvertime);
			}

			// The application config must declare this section, since
			// ConfigurationManager.GetSection yields null for an undeclared one.
			ReportsSection reports = (ReportsSection)ConfigurationManager.GetSection(ReportsSection.Section);
			Console.WriteLine("reports of {0}:", reports.ReportDefinition);
			foreach (ReportElement report in reports.Reports)
				Console.WriteLine("  {0} ({1}, {2}): {3} for {4}", report.Key, report.Name, report.Type, report.File, report.Roles);
			// The reports collection is indexed here by the key string "month".
			Console.WriteLine("month report file: {0}", reports.Reports["month"].File);

			// unchecked is needed because the literal exceeds int.MaxValue and becomes a negative
			// int when cast.
			Console.WriteLine("colour of project text: {0}; report version {1}", ReportHelper.ToKnownColor(unchecked((int)0xFF336699)), ReportHelper.GetAssemblyVersion());
		}
	}
}
