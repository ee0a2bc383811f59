/*
 * Configuration element that lets the authentication behavior be named in the service
 * configuration. WCF creates a new AuthenticationBehavior through CreateBehavior.
 */
using System;
using System.ServiceModel.Configuration;

namespace Prinemex.WebService.WCF.Hosting.IIS.Authentication
{
    /// <summary>
    /// Description of AuthenticationBahaviorExtensionElement.
    /// </summary>
    public class AuthenticationBehaviorExtensionElement : BehaviorExtensionElement
    {
        protected override object CreateBehavior()
        {
            return new AuthenticationBehavior();
        }

        /// <summary>
        /// Must name the same type that CreateBehavior returns.
        /// </summary>
        public override Type BehaviorType
        {
            get { return typeof(AuthenticationBehavior); }
        }
    }
}
