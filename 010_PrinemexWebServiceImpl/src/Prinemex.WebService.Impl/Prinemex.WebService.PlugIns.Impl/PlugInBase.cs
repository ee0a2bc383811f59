using System;

using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.PlugIns.Impl
{
    /// <summary>
    /// Base for plug-in controllers. It states the lowest server version the plug-in accepts.
    /// </summary>
    public abstract class PlugInBaseController : BaseController, IPlugInController
    {
        public const int DEFAULT_MIN_MAJOR_VERSION = 6;
        public const int DEFAULT_MIN_MINOR_VERSION = 0;
        public const int DEFAULT_MIN_BUILD_VERSION = 0;
        public const int DEFAULT_MIN_REVISION_VERSION = 0;

        private Version _requiredMinServerVersion;

        /// <summary>
        /// Standard Konstruktor, wird die Server Version nicht entsprechend der Anforderung des PlugIns gesetzt, gelten die folgenden Wert als die geforderten minimal Version:
        /// DEFAULT_MIN_MAJOR_VERSION
        /// DEFAULT_MIN_MINOR_VERSION
        /// DEFAULT_MIN_BUILD_VERSION
        /// DEFAULT_MIN_REVISION_VERSION
        /// </summary>
        public PlugInBaseController() : base()
        {
            // Default minimum is 6.0.0.0. Plug-ins that need more override
            // RequiredMinServerVersion.
            _requiredMinServerVersion = new Version(DEFAULT_MIN_MAJOR_VERSION, DEFAULT_MIN_MINOR_VERSION, DEFAULT_MIN_BUILD_VERSION, DEFAULT_MIN_REVISION_VERSION);
        }

        /// <summary>
        /// Minimale Serverversion, welche für die Nutzung des PlugIns erwartet wird.
        /// </summary>
        public virtual Version RequiredMinServerVersion
        {
            get
            {
                return _requiredMinServerVersion;
            }
        }
    }
}
