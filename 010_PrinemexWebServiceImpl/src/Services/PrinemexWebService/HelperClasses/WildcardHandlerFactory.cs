/*
 * Picks the wildcard handler that matches the database system reported by the given helper. SQL
 * Server and Oracle each get their own handler type.
 */
using Prinemex.Database;
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Search.Impl
{
  public static class WildcardHandlerFactory
  {
    #region Methods
    public static IWildcardHandler Create(IDBHelper dbHelper)
    {
      DatabaseManagementSystem dbms = dbHelper.GetDatabaseManagementSystemInfo();
      IWildcardHandler wildcardHandler = null;

      switch (dbms)
      {
        case DatabaseManagementSystem.DMS_SQLSERVER:
          wildcardHandler = new SQLServerWildcardHandler();
          break;
        case DatabaseManagementSystem.DMS_ORACLE:
          wildcardHandler = new OracleWildcardHandler();
          break;
      }

      // Any other database system matches no case, so the method returns null.
      return wildcardHandler;
    }
    #endregion
  }
}
