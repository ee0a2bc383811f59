namespace Prinemex.Database
{
    /// <summary>
    /// The database system behind the prinemex server (the server's system info "Database").
    /// The code spells the kinds in more than one way; names of the same kind share its value.
    /// </summary>
    public enum DatabaseManagementSystem
    {
        /// <summary>
        /// Any other (file based) database.
        /// </summary>
        Access = 0,

        /// <summary>
        /// Microsoft SQL Server ("Microsoft SQL Server").
        /// </summary>
        MicrosoftSQLServer = 1,
        MSSQL = MicrosoftSQLServer,
        DMS_SQLSERVER = MicrosoftSQLServer,

        /// <summary>
        /// Oracle ("Oracle").
        /// </summary>
        Oracle = 2,
        DMS_ORACLE = Oracle
    }
}
