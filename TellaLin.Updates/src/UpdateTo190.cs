/*
 * Copies the 1.82 data from the TP182_ tables into the TP_ tables in four steps, and each step
 * advances the shared currentStep counter once for progress reporting. The order matters. Users
 * come first because the later inserts join on TP_ANWENDER.LOGON. Projects come before time
 * entries because entries join on the project name. Summaries come last because they read the
 * migrated user rows. Each step opens and disposes its own mapper. All four steps run between
 * BeginLogicalTransaction and CommitLogicalTransaction.
 */
using System;
using System.Data;
using PrilaVia.Data;
using TellaLin.Business;
using TellaLin.Business.DatabaseHelper;
using TellaLin.Dao;
using TellaLin.Dao.Core;
using TellaLin.Dao.Settings;
using TellaLin.Dao.Users;
using TellaLin.Facade;
using TellaLin.Updates.UpdateHelper;

namespace TellaLin.Updates
{
    /// <summary>
    /// Migrates a 1.82 database to 1.90
    /// </summary>
    public class UpdateTo190 : DatabaseUpdate
    {

        /// <summary>
        /// The number of update steps of this update
        /// </summary>
        private const int STEPS = 4;

        /// <summary>
        /// Does the database updates. 
        /// </summary>
        /// <param name="connection">The connection</param>
        /// <param name="currentStep">The current migration step</param>
        protected override void InternalUpdate(ITellaLinConnection connection, ref int currentStep)
        {
            // The version is set before the logical transaction is opened.
            SetVersion(connection, "1.90");

            // BeginUpdate and CommitUpdate are empty in this class, so the logical transaction is
            // opened and committed here instead, around all four steps. If any step throws,
            // CommitLogicalTransaction is not reached.
            Factory.DatabaseProvider.BeginLogicalTransaction(connection);

            // This must run first: every later step inner-joins or looks up TP_ANWENDER rows, and
            // source rows without a matching user are silently dropped.
            MigrateUser(connection, ref currentStep);
            // The current user is read only after users exist; its Id is stamped into CREATED_BY
            // and LASTUPDATE_BY of the project, entry and summary rows.
            Guid currentUserId = Factory.UserService.GetCurrentUser(connection).Id;

            // Projects must precede time entries because the entry insert inner-joins TP_PROJECTS
            // on the project name. MigrateProjects also adds names that exist only in the old
            // entries, so those entries are not lost.
            MigrateProjects(connection, ref currentStep, currentUserId);
            MigrateTimeEntries(connection, ref currentStep, currentUserId);

            // Summaries run last because their running totals are seeded from PREV_OVERTIME and
            // REMAIN_LEAVE_AS_DAYS of the migrated users.
            MigrateSummaries(connection, ref currentStep, currentUserId);

            Factory.DatabaseProvider.CommitLogicalTransaction(connection);
        }

        /// <summary>
        /// Begins the updates. 
        /// </summary>
        /// <param name="connection">The connection</param>
        protected override void BeginUpdate(ITellaLinConnection connection)
        {
        }
        /// <summary>
        /// Commits the updates.
        /// </summary>
        /// <param name="connection">The connection</param>
        protected override void CommitUpdate(ITellaLinConnection connection)
        {
        }

        /// <summary>
        /// Has four phases: a bulk copy of the summaries, a pass that fills yearly and cumulative
        /// totals row by row, a remap of country and district ids, and an unlock of current and
        /// future months.
        /// </summary>
        private void MigrateSummaries(ITellaLinConnection connection, ref int currentStep, Guid currentUserId)
        {
            PublishInformation(this, Resources.MigrateSummaries, ++currentStep);

            // Binds to @p01..@p04 in order: CREATED, LASTUPDATE, CREATED_BY, LASTUPDATE_BY.
            object[] param = new object[] { DateTime.Now, DateTime.Now, currentUserId, currentUserId };

            using (var mapper = CreateMapper(connection))
            {
                ITpDatabase persister = (ITpDatabase)mapper.Persister;

                string sql;
                // Both variants give every row LOCKED = -1 and ESTIMATED_WORKTIME = 0. Access
                // turns OvertimeKey into booleans with comparison expressions, while other
                // databases use CASE giving 1 or 0. Key 'P' sets IS_OVERTIME_PAID and key 'C' sets
                // IS_OVERTIME_CUT. The inner join on LogonName drops summaries of users that
                // MigrateUser skipped.
                if (persister is TpAccessDatabase)
                    sql = persister.PrepareSql("INSERT INTO TP_SUMMARY ( Id, [USER], CUR_MONTH, CUR_YEAR, ESTIMATED_WORKTIME, Overtime, Breaktime, DriveTime, SpareTime, Worktime, TAKEN_OVERTIME, TAKEN_LEAVE, TAKEN_LEAVE_AS_DAYS, SICK, SICK_AS_DAYS, Locked, IS_OVERTIME_PAID, IS_OVERTIME_CUT, PERCENT_DRIVINGTIME, ANNUAL_VACATION, MAX_OVERTIME , CREATED, LASTUPDATE, CREATED_BY, LASTUPDATE_BY ) SELECT TP182_TP_SUMMARY.Id, TP_ANWENDER.ID, TP182_TP_SUMMARY.curMonth, TP182_TP_SUMMARY.curYear, 0, TP182_TP_SUMMARY.Overtime, TP182_TP_SUMMARY.Breaktime, TP182_TP_SUMMARY.DriveTime, TP182_TP_SUMMARY.SpareTime, TP182_TP_SUMMARY.Worktime, TP182_TP_SUMMARY.TakenOvertime, TP182_TP_SUMMARY.TakenHoliday, TP182_TP_SUMMARY.TakenHolidayAsDays, TP182_TP_SUMMARY.Illness, TP182_TP_SUMMARY.IllnessAsDays, -1, [OvertimeKey]='P' AS Ausdr1, [OvertimeKey]='C' AS Ausdr2, TP182_TP_SUMMARY.PercentDrivingtime, TP182_TP_SUMMARY.HolidayPerYear, TP182_TP_SUMMARY.MaxOvertime, @p01, @p02, @p03, @p04 FROM TP182_TP_SUMMARY INNER JOIN TP_ANWENDER ON TP182_TP_SUMMARY.LogonName = TP_ANWENDER.LOGON");
                else
                    sql = persister.PrepareSql("INSERT INTO TP_SUMMARY ( Id, [USER], CUR_MONTH, CUR_YEAR, ESTIMATED_WORKTIME, Overtime, Breaktime, DriveTime, SpareTime, Worktime, TAKEN_OVERTIME, TAKEN_LEAVE, TAKEN_LEAVE_AS_DAYS, SICK, SICK_AS_DAYS, Locked, IS_OVERTIME_PAID, IS_OVERTIME_CUT, PERCENT_DRIVINGTIME, ANNUAL_VACATION, MAX_OVERTIME , CREATED, LASTUPDATE, CREATED_BY, LASTUPDATE_BY ) SELECT TP182_TP_SUMMARY.Id, TP_ANWENDER.ID, TP182_TP_SUMMARY.curMonth, TP182_TP_SUMMARY.curYear, 0, TP182_TP_SUMMARY.Overtime, TP182_TP_SUMMARY.Breaktime, TP182_TP_SUMMARY.DriveTime, TP182_TP_SUMMARY.SpareTime, TP182_TP_SUMMARY.Worktime, TP182_TP_SUMMARY.TakenOvertime, TP182_TP_SUMMARY.TakenHoliday, TP182_TP_SUMMARY.TakenHolidayAsDays, TP182_TP_SUMMARY.Illness, TP182_TP_SUMMARY.IllnessAsDays, -1, case when OvertimeKey = 'P' then 1 else 0 end, case when OvertimeKey = 'C' then 1 else 0 end, TP182_TP_SUMMARY.PercentDrivingtime, TP182_TP_SUMMARY.HolidayPerYear, TP182_TP_SUMMARY.MaxOvertime, @p01, @p02, @p03, @p04 FROM TP182_TP_SUMMARY INNER JOIN TP_ANWENDER ON TP182_TP_SUMMARY.LogonName = TP_ANWENDER.LOGON");
                persister.ExecuteWithParameter(sql, param);

                // The ORDER BY by user, year and month is required: the loop resets its totals
                // when the user or the year changes, and accumulates month by month in between.
                DataTable table = persister.FillTable("SELECT TP_SUMMARY.[USER], TP_SUMMARY.CUR_YEAR, TP_SUMMARY.CUR_MONTH, TP_SUMMARY.ID, TP_SUMMARY.TAKEN_LEAVE_AS_DAYS, TP_SUMMARY.SICK_AS_DAYS, TP_SUMMARY.ANNUAL_VACATION, TP_SUMMARY.OVERTIME  FROM TP_SUMMARY ORDER BY TP_SUMMARY.[USER], TP_SUMMARY.CUR_YEAR, TP_SUMMARY.CUR_MONTH");
                // Cumulative overtime of the current user, carried across all years of that user.
                double overtime = 0.0;
                double sumTakenLeaveAsDays = 0.0;
                double takenLeavesAsDays = 0;
                double sumSickAsDays = 0;

                // First year that appears for the current user. Only that year takes its leave
                // allowance from REMAIN_LEAVE_AS_DAYS instead of ANNUAL_VACATION.
                int defaultLeaveYear = 0;
                Guid user = Guid.Empty;
                int year = 0;
                double leaveAsDaysYear = 0.0;

                foreach (DataRow summary in table.Rows)
                {

                    // The user starts as Guid.Empty, so the first row enters this block unless its
                    // USER is itself Guid.Empty.
                    if (user != (Guid)summary["USER"])
                    {
                        user = (Guid)summary["USER"];
                        sumTakenLeaveAsDays = 0.0;
                        leaveAsDaysYear = 0.0;
                        sumSickAsDays = 0.0;



                        // Overtime is seeded with the user's previous overtime, so TOTAL_OVERTIME
                        // includes the balance carried over from before the first summary.
                        overtime = GetPreviousOvertime(persister, user);
                        defaultLeaveYear = (int)summary["CUR_YEAR"];
                        takenLeavesAsDays = GetRemainingLeaveAsDays(persister, user);
                    }

                    // The year is not reset on a user change. If a new user's first year equals
                    // the previous user's last year, this block is skipped, but the user block has
                    // already zeroed the sums.
                    if (year != (int)summary["CUR_YEAR"])
                    {
                        // Seeding the sum with the negative of last year's remaining leave carries
                        // it forward. Example: 5 days remain at year end, January's
                        // TAKEN_LEAVE_AS_DAYS is 2 and ANNUAL_VACATION is 30. The sum becomes -5 +
                        // 2 = -3 and the remaining leave 30 - (-3) = 33. After a user change,
                        // leaveAsDaysYear is 0, so the seed is 0.
                        sumTakenLeaveAsDays = -leaveAsDaysYear;
                        year = (int)summary["CUR_YEAR"];
                        sumSickAsDays = 0.0;
                    }




                    // Overtime is never reset at a year change, only at a user change.
                    overtime += (double)summary["OVERTIME"];
                    sumTakenLeaveAsDays += (double)summary["TAKEN_LEAVE_AS_DAYS"];
                    // Example for the first year: REMAIN_LEAVE_AS_DAYS is 10, and 3 days are taken
                    // up to this month. The remaining leave is 10 - 3 = 7. Later years use the
                    // row's ANNUAL_VACATION instead.
                    leaveAsDaysYear = (defaultLeaveYear == (int)summary["CUR_YEAR"] ? takenLeavesAsDays : (int)summary["ANNUAL_VACATION"]) - sumTakenLeaveAsDays;
                    sumSickAsDays += (double)summary["SICK_AS_DAYS"];

                    // Binds in order to TOTAL_OVERTIME, REMAIN_LEAVE_AS_DAYS_YEAR,
                    // LEAVE_AS_DAYS_YEAR, SICK_AS_DAYS_YEAR and the row ID (@p01..@p05).
                    param = new object[] { overtime, leaveAsDaysYear, sumTakenLeaveAsDays, sumSickAsDays, summary["ID"] };
                    sql = persister.PrepareSql("UPDATE TP_SUMMARY SET TOTAL_OVERTIME=@p01, REMAIN_LEAVE_AS_DAYS_YEAR=@p02, LEAVE_AS_DAYS_YEAR=@p03, SICK_AS_DAYS_YEAR=@p04 WHERE ID=@p05");

                    persister.ExecuteWithParameter(sql, param);
                }


                // Maps the old district GUID to a PH_COUNTRY id through TP182_LAENDER.Land. The
                // Access join form updates only matching rows. The correlated subquery form
                // updates every row, and a row without a match receives NULL.
                if (persister is TpAccessDatabase)
                    persister.Execute("UPDATE (TP_SUMMARY INNER JOIN TP182_TP_SUMMARY ON TP_SUMMARY.ID = TP182_TP_SUMMARY.Id) INNER JOIN (TP182_LAENDER INNER JOIN PH_COUNTRY ON TP182_LAENDER.Land = PH_COUNTRY.NAME) ON TP182_TP_SUMMARY.District = TP182_LAENDER.GuidId SET TP_SUMMARY.COUNTRY = PH_COUNTRY.ID");
                else
                    persister.Execute("UPDATE TP_SUMMARY SET TP_SUMMARY.country = (SELECT c.id FROM TP182_TP_SUMMARY s, TP182_LAENDER l, PH_COUNTRY c WHERE s.district = l.GuidId AND l.Land = c.Name AND TP_SUMMARY.id = s.id)");




                // Same mapping as the country update, but by Bundesland into PH_DISTRICT, with the
                // same difference between updating only matched rows and updating all rows.
                if (persister is TpAccessDatabase)
                    persister.Execute("UPDATE (TP_SUMMARY INNER JOIN TP182_TP_SUMMARY ON TP_SUMMARY.ID = TP182_TP_SUMMARY.Id) INNER JOIN (TP182_LAENDER INNER JOIN PH_DISTRICT ON TP182_LAENDER.Bundesland = PH_DISTRICT.NAME) ON TP182_TP_SUMMARY.District = TP182_LAENDER.GuidId SET TP_SUMMARY.DISTRICT = PH_DISTRICT.ID");
                else
                    persister.Execute("UPDATE TP_SUMMARY SET TP_SUMMARY.district = (SELECT c.id FROM TP182_TP_SUMMARY s, TP182_LAENDER l, PH_DISTRICT c WHERE s.district = l.GuidId AND l.Bundesland = c.Name AND TP_SUMMARY.id = s.id)");



                // Every summary was inserted locked. Months from today's month onward in the
                // current year, and all later years, are unlocked. Example: if today is in month
                // 3, months 3 to 12 of this year and every later year get LOCKED = 0.
                object[] params2 = new object[] { DateTime.Today.Month, DateTime.Today.Year, DateTime.Today.Year };
                persister.ExecuteWithParameter("UPDATE TP_SUMMARY SET LOCKED=0 WHERE (CUR_MONTH>=@p01 AND CUR_YEAR=@p02) OR CUR_YEAR>@p03", params2);
            }
        }

        /// <summary>
        /// The user Id is embedded as an SQL literal built by the TypeMapper. Rows[0] throws if the
        /// user row is missing, and the cast expects a non-null double.
        /// </summary>
        private static double GetPreviousOvertime(ITpDatabase persister, Guid userId)
        {
            string sqlquery = "SELECT PREV_OVERTIME FROM TP_ANWENDER WHERE ID=" + persister.TypeMapper.GetParamValueAsSQLString(userId);
            DataTable table = persister.FillTable(sqlquery);
            return (double)table.Rows[0]["PREV_OVERTIME"];
        }

        /// <summary>
        /// Same lookup pattern as GetPreviousOvertime, reading the leave balance that MigrateUser
        /// wrote from RestUrlaub, defaulting to 0.
        /// </summary>
        private static double GetRemainingLeaveAsDays(ITpDatabase persister, Guid userId)
        {
            string sqlquery = "SELECT REMAIN_LEAVE_AS_DAYS FROM TP_ANWENDER WHERE ID=" + persister.TypeMapper.GetParamValueAsSQLString(userId);
            DataTable table = persister.FillTable(sqlquery);
            return (double)table.Rows[0]["REMAIN_LEAVE_AS_DAYS"];
        }

        /// <summary>
        /// Runs as one INSERT…SELECT. An entry survives only if its Anwender matches a migrated
        /// LOGON and its Projekt matches a TP_PROJECTS.PROJECT.
        /// </summary>
        private void MigrateTimeEntries(ITellaLinConnection connection, ref int currentStep, Guid currentUserId)
        {
            object[] param = new object[] { DateTime.Now, DateTime.Now, currentUserId, currentUserId };

            PublishInformation(this, Resources.MigrateTimeEntries, ++currentStep);

            using (var mapper = CreateMapper(connection))
            {
                ITpDatabase persister = (ITpDatabase)mapper.Persister;

                string sql;
                // The non-Access variant cuts Bemerkung to its first 4000 characters and turns a
                // NULL IsPayed into 0. The Access variant copies both as they are.
                if (persister is TpAccessDatabase)
                    sql = persister.PrepareSql("INSERT INTO TP_ENTRIES ( Id, [USER], PROJECT, LOGON, LOGOFF, DESCRIPTION, SPECIAL, BREAKTIME, Duration, DurationAsDay, Worktime, IS_PAID , CREATED, LASTUPDATE, CREATED_BY, LASTUPDATE_BY ) SELECT TP182_TP_ENTRIES.Id, TP_ANWENDER.ID, TP_PROJECTS.ID, TP182_TP_ENTRIES.Angemeldet, TP182_TP_ENTRIES.Abgemeldet, TP182_TP_ENTRIES.Bemerkung, TP182_TP_ENTRIES.Spezial, TP182_TP_ENTRIES.Pause, TP182_TP_ENTRIES.Duration, TP182_TP_ENTRIES.DurationAsDay, TP182_TP_ENTRIES.Worktime, TP182_TP_ENTRIES.IsPayed, @p01, @p02, @p03, @p04 FROM (TP182_TP_ENTRIES INNER JOIN TP_ANWENDER ON TP182_TP_ENTRIES.Anwender = TP_ANWENDER.LOGON) INNER JOIN TP_PROJECTS ON TP182_TP_ENTRIES.Projekt = TP_PROJECTS.PROJECT;");
                else
                    sql = persister.PrepareSql("INSERT INTO TP_ENTRIES ( Id, [USER], PROJECT, LOGON, LOGOFF, DESCRIPTION, SPECIAL, BREAKTIME, Duration, DurationAsDay, Worktime, IS_PAID , CREATED, LASTUPDATE, CREATED_BY, LASTUPDATE_BY ) SELECT TP182_TP_ENTRIES.Id, TP_ANWENDER.ID, TP_PROJECTS.ID, TP182_TP_ENTRIES.Angemeldet, TP182_TP_ENTRIES.Abgemeldet, substring(TP182_TP_ENTRIES.Bemerkung,1,4000) as bemerkung, TP182_TP_ENTRIES.Spezial, TP182_TP_ENTRIES.Pause, TP182_TP_ENTRIES.Duration, TP182_TP_ENTRIES.DurationAsDay, TP182_TP_ENTRIES.Worktime, IsNull(TP182_TP_ENTRIES.IsPayed,0), @p01, @p02, @p03, @p04 FROM (TP182_TP_ENTRIES INNER JOIN TP_ANWENDER ON TP182_TP_ENTRIES.Anwender = TP_ANWENDER.LOGON) INNER JOIN TP_PROJECTS ON TP182_TP_ENTRIES.Projekt = TP_PROJECTS.PROJECT;");

                persister.ExecuteWithParameter(sql, param);
            }
        }

        /// <summary>
        /// Copies projects, tasks and project task lists with their original Ids, then adds a
        /// project row for each name used only in time entries.
        /// </summary>
        private void MigrateProjects(ITellaLinConnection connection, ref int currentStep, Guid currentUserId)
        {
            object[] param = new object[] { DateTime.Now, DateTime.Now, currentUserId, currentUserId };

            PublishInformation(this, Resources.MigrateProjects, ++currentStep);

            using (var mapper = CreateMapper(connection))
            {
                ITpDatabase persister = (ITpDatabase)mapper.Persister;

                // Original Ids are kept so that TP182_TP_PROJECTS_TASKLIST.ParentObject still
                // points at the right project. BACK_COLOR is set to -1 for every copied project.
                string sql = persister.PrepareSql("INSERT INTO TP_PROJECTS ( Id, Project, Description, Deleted, StartDate, EndDate, CURRENCY_STR, PRICE_PER_HOUR, VAT, COLOR, BACK_COLOR, CREATED, LASTUPDATE, CREATED_BY, LASTUPDATE_BY ) SELECT TP182_TP_PROJECTS.Id, TP182_TP_PROJECTS.Project, TP182_TP_PROJECTS.Description, TP182_TP_PROJECTS.Deleted, TP182_TP_PROJECTS.StartDate, TP182_TP_PROJECTS.EndDate, TP182_TP_PROJECTS.CurrencyStr, TP182_TP_PROJECTS.PricePerHour, TP182_TP_PROJECTS.MwSt, TP182_TP_PROJECTS.Color, -1, @p01, @p02, @p03, @p04 FROM TP182_TP_PROJECTS");
                persister.ExecuteWithParameter(sql, param);

                // Task Ids are also kept, so Property values in the task list keep resolving.
                persister.Execute("INSERT INTO TP_TASKS ( Id, Description ) SELECT TP182_TP_TASKS.Id, TP182_TP_TASKS.Description FROM TP182_TP_TASKS");
                // Only list entries whose parent project exists in TP182_TP_PROJECTS are copied.
                persister.Execute("INSERT INTO TP_PROJECTS_TASKLIST ( Property, ParentObject ) SELECT TP182_TP_PROJECTS_TASKLIST.Property, TP182_TP_PROJECTS_TASKLIST.ParentObject FROM TP182_TP_PROJECTS_TASKLIST, TP182_TP_PROJECTS WHERE TP182_TP_PROJECTS_TASKLIST.ParentObject = TP182_TP_PROJECTS.ID");

                // Projects which are not defined in the projects table, such as 'User' or 'Internal' will be inserted now.
                DataTable objTable = persister.FillTable("SELECT DISTINCT TP182_TP_ENTRIES.PROJEKT FROM TP182_TP_ENTRIES WHERE TP182_TP_ENTRIES.PROJEKT NOT IN (SELECT PROJECT FROM TP_PROJECTS)");
                // Each such name gets a fresh Guid and fixed defaults: currency '€', VAT 19, COLOR
                // 0 and BACK_COLOR -1. A NULL PROJEKT is not returned, because NULL NOT IN never
                // evaluates to true.
                foreach (DataRow row in objTable.Rows)
                {
                    // Binds to @p01..@p06 as ID, PROJECT, CREATED, LASTUPDATE, CREATED_BY,
                    // LASTUPDATE_BY.
                    param = new object[] { Guid.NewGuid(), row["Projekt"], DateTime.Now, DateTime.Now, currentUserId, currentUserId };
                    sql = persister.PrepareSql("INSERT INTO TP_PROJECTS ( ID, PROJECT, CURRENCY_STR, VAT, COLOR, BACK_COLOR, CREATED, LASTUPDATE, CREATED_BY, LASTUPDATE_BY ) VALUES (@p01, @p02, '€', 19, 0, -1, @p03, @p04, @p05, @p06)");
                    persister.ExecuteWithParameter(sql, param);
                }
            }
        }


        /// <summary>
        /// Copies workday and work models with their Ids, then inserts per user a watcher settings
        /// row, a client settings row, an optional generated work model and the user row, and
        /// finally the user/work model links.
        /// </summary>
        private void MigrateUser(ITellaLinConnection connection, ref int currentStep)
        {
            PublishInformation(this, Resources.MigrateUser, ++currentStep);
            using (var mapper = CreateMapper(connection))
            {
                ITpDatabase persister = (ITpDatabase)mapper.Persister;

                // Each begin and end time column is added to Date() before insertion; the other
                // columns are copied unchanged.
                persister.Execute(
                    persister.PrepareSql("INSERT INTO TP_WORKDAYMODEL ( Id, HasToWork, WorkTime, TIMEFRAME_DEFINED, BeginOfWork, EndOfWork, BREAK_DEFINED, BeginOfBreak, EndOfBreak ) SELECT TP182_TP_WORKDAYMODEL.Id, TP182_TP_WORKDAYMODEL.HasToWork, TP182_TP_WORKDAYMODEL.WorkTime, TP182_TP_WORKDAYMODEL.TimeFrameDefined, TP182_TP_WORKDAYMODEL.BeginOfWork + Date(), TP182_TP_WORKDAYMODEL.EndOfWork + Date(), TP182_TP_WORKDAYMODEL.BreakDefined, TP182_TP_WORKDAYMODEL.BeginOfBreak + Date(), TP182_TP_WORKDAYMODEL.EndOfBreak + Date() FROM TP182_TP_WORKDAYMODEL"));
                // Work model Ids are kept, so a user's DefaultWorkModel and
                // TP182_TP_ANWENDER_WORKMODELLIST.Property still resolve.
                persister.Execute(
                    persister.PrepareSql("INSERT INTO TP_WORKMODEL ( Id, ValidSince, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday ) SELECT TP182_TP_WORKMODEL.Id, TP182_TP_WORKMODEL.ValidSince, TP182_TP_WORKMODEL.Monday, TP182_TP_WORKMODEL.Tuesday, TP182_TP_WORKMODEL.Wednesday, TP182_TP_WORKMODEL.Thursday, TP182_TP_WORKMODEL.Friday, TP182_TP_WORKMODEL.Saturday, TP182_TP_WORKMODEL.Sunday FROM TP182_TP_WORKMODEL"));


                // Users with negative RECHTE are excluded. Because later steps use inner joins,
                // their entries and summaries are dropped too.
                DataTable anwenderTable = persister.FillTable("SELECT Id, Anwender, Name, Rechte, Fahrtzeitanrechung, Jahresurlaub, Selbststaendig, MaxUeberstunden, KeyUeberstunden, RestUrlaub, RestUeberstunden, Krank, DefaultWorkModel FROM TP182_TP_ANWENDER WHERE RECHTE>=0 or RECHTE is NULL");

                foreach (DataRow anwender in anwenderTable.Rows)
                {
                    // Defaults are fetched inside the loop, and the user row is linked to the
                    // settings row written here through watcherSettings.Id.
                    ITpWatcherSettings watcherSettings = Factory.ConfigurationProvider.DefaultTpWatcherSettings();
                    string sql;
                    // The array order must match the column list below. Precision is supplied
                    // twice, for PRECISION_IN_MINUTES (@p06) and PRECISION (@p15).
                    object[] parWS = new object[] { watcherSettings.RecordScreenSaverAsBreakTime, watcherSettings.NumberOfQuickSelectedDays, watcherSettings.ShowDialogAfterLogon, 
					watcherSettings.EnableProjectQuickSelection, watcherSettings.Id, watcherSettings.Precision, watcherSettings.RemaindUserAfterMinutes, 
					watcherSettings.RecordBreakTimeAsSeparateEntries, watcherSettings.OpaquenesInPercent, watcherSettings.ToolTipVisibleInSeconds, watcherSettings.MinimumTimeEntrySize, 
					watcherSettings.ToolTip, watcherSettings.RemaindUserAfterTimeSpanActivated, watcherSettings.ShowDialogWhenTakingABreak, watcherSettings.Precision };

                    sql = persister.PrepareSql("INSERT INTO [TP_WATCHER_SETTINGS] ( [RECORD_SCREENSAVER], [QUICK_SELECT_DAYS], [DIALOG_AFTER_LOGON], [QUICK_SELECT], [ID], [PRECISION_IN_MINUTES], [REMAIND_TIMESPAN], [RECORD_BREAK_SEPARATED], [TOOLTIP_OPAQUENESS], [TOOLTIP_VISIBLE], [MIN_TIMEENTRY], [TOOLTIP], [REMAIND_USER], [DIALOG_ON_BREAK], [PRECISION]) VALUES ( @p01, @p02, @p03, @p04, @p05, @p06, @p07, @p08, @p09, @p10, @p11, @p12, @p13, @p14, @p15 )");

                    persister.ExecuteWithParameter(sql, parWS);


                    // The values bind in order to HOLIDAYS, VIEWING_SYSTEM, WEEKENDS and ID. The
                    // user row refers to this row through clientSettings.Id.
                    ITpClientSettings clientSettings = Factory.ConfigurationProvider.DefaultTpClientSettings();
                    object[] parCS = new object[] { clientSettings.ShowHolidays, clientSettings.ViewingSystem, clientSettings.ShowWeekends, clientSettings.Id };

                    sql = persister.PrepareSql("INSERT INTO [TP_CLIENT_SETTINGS] ( [HOLIDAYS], [VIEWING_SYSTEM], [WEEKENDS], [ID]) VALUES ( @p01, @p02, @p03, @p04)");

                    persister.ExecuteWithParameter(sql, parCS);



                    // An 8-hour model valid since DateTime.MinValue is built for every user. It is
                    // stored only when the user has no DefaultWorkModel, but its
                    // Monday.BeginOfWork is always used for BEGIN_WORK.
                    IWorkModel wmanwender = Factory.WorkModelService.CreateWorkModel(DateTime.MinValue, new TimeSpan(8, 0, 0));

                    if (anwender["DefaultWorkModel"] == DBNull.Value)
                    {
                        // Workday rows are written before the work model row that refers to them.
                        WriteWorkday(persister, wmanwender.Monday);
                        WriteWorkday(persister, wmanwender.Tuesday);
                        WriteWorkday(persister, wmanwender.Wednesday);
                        WriteWorkday(persister, wmanwender.Thursday);
                        WriteWorkday(persister, wmanwender.Friday);
                        WriteWorkday(persister, wmanwender.Saturday);
                        WriteWorkday(persister, wmanwender.Sunday);

                        // The array follows the unusual column order of the statement below,
                        // Wednesday first, and ValidSince is not inserted.
                        object[] parWM = new object[] { wmanwender.Id, wmanwender.Wednesday, wmanwender.Friday, wmanwender.Saturday, wmanwender.Sunday, wmanwender.Tuesday, wmanwender.Thursday, wmanwender.Monday };
                        sql = persister.PrepareSql("INSERT INTO [TP_WORKMODEL] ( [ID], [WEDNESDAY], [FRIDAY], [SATURDAY], [SUNDAY], [TUESDAY], [THURSDAY], [MONDAY]) VALUES ( @p01, @p02, @p03, @p04, @p05, @p06, @p07, @p08)");
                        persister.ExecuteWithParameter(sql, parWM);
                    }


                    // Binds to @p01..@p20 in the column order of the insert below. A DBNull
                    // Anwender makes the string cast throw. LOGON is lower-cased, and CREATED_BY
                    // and LASTUPDATE_BY are the user's own Id. DEFAULT_WORKMODEL falls back to the
                    // generated model, which was written just above in exactly that case.
                    object[] parTPA = new object[]
				{
					anwender["Id"],                                     // ID
					((string)anwender["Anwender"]).ToLower(),               // LOGON
					nvl(anwender, "Name", string.Empty),                     // USERNAME
					nvl(anwender, "Rechte", 3),                              // RIGHTS
					nvl(anwender, "Fahrtzeitanrechung", 0),                  // PERCENT_DRIVINGTIME
					nvl(anwender, "Jahresurlaub", 30),                       // ANNUAL_VACATION
					nvl(anwender, "Selbststaendig", false),                  // SELFEMPLOYED
					nvl(anwender, "MaxUeberstunden", 0),                     // MAX_OVERTIME
					nvl(anwender, "KeyUeberstunden", "-"),                   // OVERTIME_KEY
					nvl(anwender, "RestUrlaub", 0),                          // REMAIN_LEAVE_AS_DAYS
					nvl(anwender, "RestUeberstunden", 0),                    // PREV_OVERTIME
					nvl(anwender, "Krank", 0),                               // SICK_AS_DAYS
					nvl(anwender, "DefaultWorkModel", wmanwender.Id),        // DEFAULT_WORKMODEL
					anwender["Id"],                                     // CREATED_BY
					anwender["Id"],                                     // LASTUPDATE_BY
					DateTime.Now,                                       // CREATED
					DateTime.Now,                                       // LASTUPDATE
					watcherSettings.Id,                                     // WATCHER_SETTINGS
					clientSettings.Id,                                      // CLIENT_SETTINGS
					wmanwender.Monday.BeginOfWork											// BEGIN_WORK
				};

                    sql = persister.PrepareSql("INSERT INTO [TP_ANWENDER] ( [Id], [LOGON], [USERNAME], [RIGHTS], [PERCENT_DRIVINGTIME], [ANNUAL_VACATION], [SELFEMPLOYED], [MAX_OVERTIME], [OVERTIME_KEY], [REMAIN_LEAVE_AS_DAYS], [PREV_OVERTIME], [SICK_AS_DAYS], [DEFAULT_WORKMODEL], [CREATED_BY], [LASTUPDATE_BY], [CREATED], [LASTUPDATE], [WATCHER_SETTINGS], [CLIENT_SETTINGS], [BEGIN_WORK] ) VALUES (@p01, @p02, @p03, @p04, @p05, @p06, @p07, @p08, @p09, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20)");
                    persister.ExecuteWithParameter(sql, parTPA);
                }

                // Copies only links whose ParentObject is a user that was migrated.
                persister.Execute("INSERT INTO TP_ANWENDER_WORKMODELLIST ( ParentObject, Property ) SELECT TP182_TP_ANWENDER_WORKMODELLIST.ParentObject, TP182_TP_ANWENDER_WORKMODELLIST.Property FROM TP182_TP_ANWENDER_WORKMODELLIST, TP_ANWENDER WHERE TP182_TP_ANWENDER_WORKMODELLIST.ParentObject = TP_ANWENDER.ID");
            }
        }

        /// <summary>
        /// The parameter array order must match the column list, which starts with ENDOFBREAK
        /// rather than ID.
        /// </summary>
        private static void WriteWorkday(ITpDatabase persister, IWorkday workday)
        {
            object[] param = new object[] { workday.EndOfBreak, workday.Id, workday.BeginOfBreak, workday.EstimatedWorkTime, workday.IsBreakDefined, workday.IsTimeFrameDefined,
			workday.BeginOfWork, workday.HasToWork, workday.EndOfWork };

            string sql = persister.PrepareSql("INSERT INTO [TP_WORKDAYMODEL] ( [ENDOFBREAK], [ID], [BEGINOFBREAK], [WORKTIME], [BREAK_DEFINED], [TIMEFRAME_DEFINED], [BEGINOFWORK], [HASTOWORK], [ENDOFWORK]) VALUES ( @p01, @p02, @p03, @p04, @p05, @p06, @p07, @p08, @p09)");

            persister.ExecuteWithParameter(sql, param);
        }

        /// <summary>
        /// Returns the column value, or defaultValue when it is DBNull.
        /// </summary>
        private static object nvl(DataRow anwender, string column, object defaultValue)
        {
            // Example: a NULL Rechte with default 3 returns 3, while a stored value is returned as
            // it is.
            if (anwender[column] == DBNull.Value)
                return defaultValue;
            return anwender[column];
        }


        /// <summary>
        /// Specifies the number of update steps
        /// </summary>
        public override int UpdateSteps
        {
            // Adds the four steps that InternalUpdate counts with ++currentStep to the base
            // class's steps.
            get { return base.UpdateSteps + STEPS; }
        }
        /// <summary>
        /// Gets the filename of the sql file containing the commands to update
        /// the database. If there is no script for this type of database,
        /// return null. 
        /// </summary>
        /// <param name="dbType">The database.</param>
        /// <returns>Name of the sql file.</returns>
        protected override string GetPreSqlScript(TpDatabaseType dbType)
        {
            // Builds a relative name with a leading backslash, with the dbType enum name between
            // "update190." and ".sql".
            return @"\update190." + dbType + ".sql";
        }

        /// <summary>
        /// Gets the filename of the sql file containing the commands
        /// to commands that will be  executed after the update and the  
        /// C# code. If there is no script for this type of database, return null. 
        /// </summary>
        /// <param name="dbType">The database.</param>
        /// <returns>Name of the sql file.</returns>
        protected override string GetPostSqlScript(TpDatabaseType dbType)
        {
            // Returning null means no post script runs for any database type.
            return null;
        }

        /// <summary>
        /// Checks if the update can run
        /// </summary>
        /// <param name="version">The current version of the database</param>
        /// <returns>true if the update can be run for this version</returns>
        protected override bool CanVersionUpdated(double version)
        {
            // Exact double equality: only a version equal to the literal 1.82 qualifies.
            return version == 1.82;
        }

        /// <summary>
        /// Each value names the step reported to PublishInformation, listed in the order the steps
        /// run.
        /// </summary>
        private enum Resources { MigrateUser, MigrateProjects, MigrateTimeEntries, MigrateSummaries }

    }
}
