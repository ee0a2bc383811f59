using System;
using System.Diagnostics;
using System.Reflection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// Tools around the prinemex server.
    /// </summary>
    public static class PrinemexServerTools
    {
        /// <summary>
        /// The system info of the server that holds its version.
        /// </summary>
        public const string SystemInfoVersion = "Version";

        /// <summary>
        /// Gets the details of the prinemex server: the version the server reports (system info "Version")
        /// through the current connection; if it reports none, the version of the prinemex interop library
        /// the service runs with (it is installed with, and versioned like, the server).
        /// </summary>
        /// <returns>The server details.</returns>
        public static PrinemexServerDetails GetPrinemexServerDetails()
        {
            var details = new PrinemexServerDetails();

            try
            {
                using (PrinemexConnection connection = PrinemexConnectionManager.GetPrinemexConnection())
                {
                    if (connection != null && connection.WMSession != null)
                    {
                        details.WMServerVersion = ParseVersion(connection.WMSession.GetSystemInfo(SystemInfoVersion));
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLog.Logger?.Write("PrinemexServerTools: The server does not report its version: " + ex.Message, LogLevel.Debug);
            }

            if (details.WMServerVersion == null)
            {
                details.WMServerVersion = GetInteropVersion();
            }

            return details;
        }

        /// <summary>
        /// Parses a version string like "9.1.2.345" or "9.1 (build 345)"; null if there is none.
        /// </summary>
        public static Version ParseVersion(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            var text = value.Trim();
            int end = 0;
            while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.'))
            {
                end++;
            }
            text = text.Substring(0, end).Trim('.');
            if (text.IndexOf('.') < 0)
            {
                text += ".0";
            }

            Version version;
            return Version.TryParse(text, out version) ? version : null;
        }

        private static Version GetInteropVersion()
        {
            Assembly interop = typeof(PRINEMEXLib.IWMSession6).Assembly;
            try
            {
                if (!string.IsNullOrEmpty(interop.Location))
                {
                    var fileVersion = ParseVersion(FileVersionInfo.GetVersionInfo(interop.Location).FileVersion);
                    if (fileVersion != null)
                    {
                        return fileVersion;
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLog.Logger?.Write("PrinemexServerTools: The version of the interop library can not be read: " + ex.Message, LogLevel.Debug);
            }
            return interop.GetName().Version;
        }
    }
}
