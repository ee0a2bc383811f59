/*
 * Works out which authentication modes the IIS-hosted service offers, using only configuration.
 * AuthenticationModes starts from user name input and ORs in the JWT, Windows and anonymous flags,
 * and each flag has its own check. The private checks read the app settings and the raw
 * system.webServer section of the application root. An exception in either check is logged and
 * counts as disabled, so a broken configuration removes a mode instead of failing the property.
 */
using System;
using System.Configuration;
using System.Web.Configuration;
using System.Xml.Linq;
using System.Xml.XPath;
using Prinemex.WebService.Authentication;

namespace Prinemex.WebService.WCF.Hosting.IIS.Configuration
{
    public partial class WCFServiceConfiguration5
    {
        /// <summary>
        /// The authentication modes the service offers: user name input always; JWT if a token secret is configured;
        /// Windows if the site enables windows authentication; anonymous if anonymous access is configured.
        /// </summary>
        public EAuthenticationModes AuthenticationModes
        {
            get
            {
                // UsernameInput is the fixed base, so the result is never empty; for example, a
                // JwtTokenSecret set, Windows off and AnonymousAccess true give UsernameInput |
                // JWT | Anonymous.
                EAuthenticationModes authenticationModes = EAuthenticationModes.UsernameInput;
                if (IsJWTAuthenticationEnabled())
                {
                    authenticationModes |= EAuthenticationModes.JWT;
                }
                if (IsWindowsAuthenticationEnabled())
                {
                    authenticationModes |= EAuthenticationModes.Windows;
                }
                if (AnonymousAccess)
                {
                    authenticationModes |= EAuthenticationModes.Anonymous;
                }
                return authenticationModes;
            }
        }

        /// <summary>
        /// TRUE: anonymous access to the service is allowed (app setting "AnonymousAccess").
        /// </summary>
        public bool AnonymousAccess
        {
            get { return this.ReadFromConfig<bool>(nameof(AnonymousAccess)); }
        }

        private bool IsWindowsAuthenticationEnabled()
        {
            try
            {
                // Opens the configuration of the application root; a missing section, missing
                // section information or empty raw XML each mean Windows authentication is off.
                var section = WebConfigurationManager.OpenWebConfiguration("~/").GetSection("system.webServer");
                if (section == null || section.SectionInformation == null)
                {
                    return false;
                }
                string rawXML = section.SectionInformation.GetRawXml();
                if (string.IsNullOrEmpty(rawXML))
                {
                    return false;
                }
                // Only the enabled attribute of this exact element path counts; if the element or
                // the attribute is absent, the result is false.
                XElement windowsAuthentication = XDocument.Parse(rawXML).XPathSelectElement("/system.webServer/security/authentication/windowsAuthentication");
                if (windowsAuthentication == null)
                {
                    return false;
                }
                XAttribute attribute = windowsAuthentication.Attribute("enabled");
                if (attribute == null)
                {
                    return false;
                }
                // Convert.ToBoolean accepts "true" or "false" in any letter case; a value such as
                // "yes" throws FormatException, which the catch below logs before returning false.
                return Convert.ToBoolean(attribute.Value);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            return false;
        }

        private bool IsJWTAuthenticationEnabled()
        {
            try
            {
                // Only presence is tested: any non-empty JwtTokenSecret turns JWT on, and the
                // secret's content is not checked here.
                return !string.IsNullOrEmpty(ConfigurationManager.AppSettings["JwtTokenSecret"]);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            return false;
        }
    }
}
