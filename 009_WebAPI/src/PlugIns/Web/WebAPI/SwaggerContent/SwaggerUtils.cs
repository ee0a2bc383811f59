using System;
using System.Configuration;
using Microsoft.Win32;

namespace Prinemex.WebService.WebAPI.SwaggerContent
{
    /// <summary>
    /// Tells whether the Swagger documentation of the Web API is available. It needs the installed prinemex
    /// Webservice SDK (its registry key <see cref="SDK_REGISTRY_KEY"/> under HKEY_LOCAL_MACHINE) and the
    /// application setting <see cref="SWAGGER_ENABLED_SETTING"/> set to true.
    /// </summary>
    public static class SwaggerUtils
    {
        /// <summary>
        /// The registry key (under HKEY_LOCAL_MACHINE) that the setup of the prinemex Webservice SDK creates.
        /// </summary>
        public const string SDK_REGISTRY_KEY = @"SOFTWARE\Prinemex\Webservice SDK";

        /// <summary>
        /// The application setting that enables Swagger.
        /// </summary>
        public const string SWAGGER_ENABLED_SETTING = "SwaggerEnabled";

        /// <summary>
        /// Determines whether the prinemex Webservice SDK is installed, i.e. whether its registry key exists.
        /// </summary>
        /// <returns>True if the SDK key is installed.</returns>
        public static bool IsSwaggerKeyInstalled()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SDK_REGISTRY_KEY, false))
                {
                    return key != null;
                }
            }
            catch (Exception)
            {
                // no registry, or no right to read it: the key counts as not installed
                return false;
            }
        }

        /// <summary>
        /// Determines whether Swagger is enabled by the application setting <see cref="SWAGGER_ENABLED_SETTING"/>.
        /// </summary>
        /// <returns>True if the setting is "true".</returns>
        public static bool IsSwaggerEnabled()
        {
            bool enabled;
            return bool.TryParse(ConfigurationManager.AppSettings[SWAGGER_ENABLED_SETTING], out enabled) && enabled;
        }
    }
}
