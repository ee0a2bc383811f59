/*
 * Reads the database product name from a Prinemex session and maps it to a
 * DatabaseManagementSystem value. GetWildcard builds on that mapping to choose the query wildcard.
 * A connection is acquired from PrinemexConnectionManager and disposed on every lookup.
 */
using System;
using Prinemex.Database;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Common.Impl
{
    internal class DBHelper : IDBHelper
    {
        #region IDBHelper Members

        public DatabaseManagementSystem GetDatabaseManagementSystemInfo()
        {
            using (PrinemexConnection con = PrinemexConnectionManager.GetPrinemexConnection())
            {
                // Only these two exact strings are recognised; any other reported name falls back
                // to Access.
                switch(con.WMSession.GetSystemInfo("Database"))
                {
                    case "Oracle":
                        return DatabaseManagementSystem.Oracle;

                    case "Microsoft SQL Server":
                        return DatabaseManagementSystem.MicrosoftSQLServer;                        

                    default:
                        return DatabaseManagementSystem.Access;  
                }
            }
        }
        /// <summary>
        /// Returns the wildcard that should be used for queries
        /// </summary>
        /// <returns></returns>
        public string GetWildcard()
        {
            try
            { 
                // Each call acquires and disposes its own connection, so calling this repeatedly
                // repeats that cost.
                var dms = GetDatabaseManagementSystemInfo();

                switch(dms)
                {
                    case DatabaseManagementSystem.MicrosoftSQLServer:
                        return "*";

                    case DatabaseManagementSystem.Oracle:
                        return "%";

                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so callers cannot tell a failure from an Access
                // database.
                GlobalLog.Logger.Write(("Exception in GetWildcard(): " + ex.Message));
                return string.Empty;
            }

            // Access reaches here, so it gets an empty wildcard.
            return string.Empty;
        }

        #endregion
    }
}
