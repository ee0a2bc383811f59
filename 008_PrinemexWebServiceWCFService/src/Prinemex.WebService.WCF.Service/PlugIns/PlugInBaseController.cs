namespace Prinemex.WebService.WCF.Service.PlugIns
{
    using System;

    using Prinemex.WebService.PlugIns;

    /// <summary>
    /// provides base functionality for the controller classes of a plugin
    /// </summary>
    /// <seealso cref="Prinemex.WebService.WCF.Service.Controllers.BaseController" />
    /// <seealso cref="Prinemex.WebService.PlugIns.IPlugInController" />
    public abstract class PlugInBaseController : Controllers.BaseController, IPlugInController, IServiceEndpointProvider
    {
        #region Fields

        private Version _requiredMinServerVersion = new Version(6, 0, 0, 0);
        #endregion

        /// <summary>
        /// This is abstract so that every plugin controller has to declare how its service endpoint
        /// is hosted.
        /// </summary>
        public abstract ServiceEndpointSettings ServiceEndpointSettings { get; }

        #region Properties
        /// <summary>
        /// the required minimum prinemex server version to run the controller correctly
        /// </summary>
        /// <value>The required minimum server version.</value>
        public virtual Version RequiredMinServerVersion => _requiredMinServerVersion;
        #endregion
    }
}
