using TellaLin.Dao;
using TellaLin.Dao.Core;
using TellaLin.Facade;
using TellaLin.Updates.UpdateHelper;

namespace TellaLin.Updates
{
    /// <summary>
    /// Migrates a 1.90 database to 1.91
    /// </summary>
    public class UpdateTo191 : DatabaseUpdate
    {

        /// <summary>
        /// Gets the filename of the sql file containing the commands to update
        /// the database. If there is no script for this type of database,
        /// return null. 
        /// </summary>
        /// <param name="dbType">The database.</param>
        /// <returns>Name of the sql file.</returns>
        protected override string GetPreSqlScript(TpDatabaseType dbType)
        {
            // Only the pre-SQL script does the work here; this update has no C# migration step.
            return @"\update191." + dbType + ".sql";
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
            return null;
        }

        /// <summary>
        /// Checks if the update can run
        /// </summary>
        /// <param name="version">The current version of the database</param>
        /// <returns>true if the update can be run for this version</returns>
        protected override bool CanVersionUpdated(double version)
        {
            // Runs only on a 1.90 database, so it must follow UpdateTo190.
            return version == 1.90;
        }

        /// <summary>
        /// Does the database updates. 
        /// </summary>
        /// <param name="connection">The connection</param>
        /// <param name="currentStep">The current migration step</param>
        protected override void InternalUpdate(ITellaLinConnection connection, ref int currentStep)
        {
        }

        /// <summary>
        /// Begins the updates. 
        /// </summary>
        /// <param name="connection">The connection</param>
        protected override void BeginUpdate(ITellaLinConnection connection)
        {
            // Unlike UpdateTo190, the version is set in BeginUpdate and the logical transaction is
            // opened here. It is then committed in CommitUpdate, because InternalUpdate is empty.
            SetVersion(connection, "1.91");
            Factory.DatabaseProvider.BeginLogicalTransaction(connection);
        }
        /// <summary>
        /// Commits the updates.
        /// </summary>
        /// <param name="connection">The connection</param>
        protected override void CommitUpdate(ITellaLinConnection connection)
        {
            Factory.DatabaseProvider.CommitLogicalTransaction(connection);
        }
    }
}
