using System;
using Prinemex.WebService.Authentication;

namespace Prinemex.WebService.Connection.Impl
{
    /// <summary>
    /// Lifetime of a connection: Login, Logout, then Release, plus usage timestamps.
    /// </summary>
    public interface IConnection : IDisposable
    {
        /// <summary>
        /// Guid to identify specific connections for future releasing.
        /// </summary>
        Guid ConnectionGuid { get; set; }

        bool IsCacheable { get; set; }

        /// <summary>
        /// Locale ID which was used to login to prinemex.
        /// </summary>
        int LCID { get; set; }

        /// <summary>
        /// Settable so that users of the connection can refresh it on each use.
        /// </summary>
        DateTime LastUsed { get; set; }

        TimeSpan TimeSinceLastUsage { get; }

        string UserDownLevelLogonName { get; }

        bool MarkedForLogout { get; }

        bool LoggedIn { get; }

        bool IsReleased { get; }

        /// <summary>
        /// Releases this connection.
        /// </summary>
        void Release();
        /// <summary>
        /// Performs a prinemex login.
        /// </summary>
        void Login(IAuthenticationContext authenticationContext);

        void Logout();
    }
}
