/*
 * Upgrades a database from version 1.91 to 1.93 using a pre-update SQL script chosen per database
 * type, with no post script and no code-driven steps. Beginning the update records the new version
 * and opens a logical transaction, which committing closes.
 */
using TellaLin.Updates.UpdateHelper;
using TellaLin.Dao;
using TellaLin.Dao.Core;
using TellaLin.Facade;

namespace TellaLin.Updates
{
    public class UpdateTo193 : DatabaseUpdate
    {
        #region DatabaseUpdate Overrides

        protected override string GetPreSqlScript(TpDatabaseType dbType)
        {
            return "\\update193." + dbType + ".sql";
        }

        protected override string GetPostSqlScript(TpDatabaseType dbType)
        {
            return null;
        }

        protected override bool CanVersionUpdated(double version)
        {
            // Exact equality means only a database at 1.91 qualifies.
            return version == 1.91;
        }

        protected override void InternalUpdate(ITellaLinConnection connection, ref int currentStep)
        {
        }

        protected override void BeginUpdate(ITellaLinConnection connection)
        {
            SetVersion(connection, "1.93");

            Factory.DatabaseProvider.BeginLogicalTransaction(connection);
        }

        protected override void CommitUpdate(ITellaLinConnection connection)
        {
            Factory.DatabaseProvider.CommitLogicalTransaction(connection);
        }


        #endregion

    }
}
