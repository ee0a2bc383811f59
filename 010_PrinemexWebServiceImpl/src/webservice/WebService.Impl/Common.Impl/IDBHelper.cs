/*
 * Exposes the database management system in use and the wildcard string that goes with it.
 */
using System.Collections.Concurrent;
using Unity;
using Prinemex.Database;
using PRINEMEXLib;


namespace Prinemex.WebService.Common.Impl
{
    public interface IDBHelper
    {
        DatabaseManagementSystem GetDatabaseManagementSystemInfo();
        string GetWildcard();
    }
}
