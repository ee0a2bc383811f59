/*
 * Reports which authentication modes the service accepts by combining flags from three checks. JWT
 * counts as enabled when the JwtTokenSecret setting is non-empty. Windows counts as enabled when
 * the web configuration's windowsAuthentication element has enabled set to true, and anonymous
 * when the AnonymousAccess setting is true. All checks run again on every read of
 * AuthenticationModes, and any exception in the two private checks is logged and treated as
 * disabled.
 */
using System;
using System.Configuration;
using System.Web.Configuration;
using System.Xml.Linq;
using System.Xml.XPath;

using Prinemex.WebService.Authentication;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// <see cref="IWebAPIConfiguration5"/>
    /// </summary>
    public class WebAPIConfiguration5 : WebAPIConfiguration4, IWebAPIConfiguration5
    {
        /// <summary>
        /// <see cref="IWebAPIConfiguration5"/>
        /// </summary>
        public WebAPIConfiguration5(ILogging logger) : base(logger)
        {
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration5"/>
        /// </summary>
        public EAuthenticationModes AuthenticationModes
        {
            get
            {
                // UsernameInput is always set and the other flags are added by OR. For example, a
                // non-empty JwtTokenSecret plus AnonymousAccess "true" yields UsernameInput | JWT
                // | Anonymous.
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
        /// <see cref="IWebAPIConfiguration5"/>
        /// </summary>
        public bool AnonymousAccess
        {
            get
            {
                return ReadFromConfig<bool>(nameof(AnonymousAccess));
            }
        }

        private bool IsWindowsAuthenticationEnabled()
        {
            try
            {
                // Opens the configuration at the application root "~/" and works on the raw XML of
                // system.webServer rather than on a typed section.
                var section = WebConfigurationManager.OpenWebConfiguration("~/").GetSection("system.webServer");

                if (section == null  || section.SectionInformation == null)
                {
                    return false;
                }
                string rawXML = section.SectionInformation.GetRawXml();

                if (string.IsNullOrEmpty(rawXML))
                {
                    return false;
                }
                XDocument xmlDocument = XDocument.Parse(rawXML);

                if (xmlDocument == null)
                {
                    return false;
                }
                // The raw section XML has system.webServer as its root element, so this absolute
                // path reaches the element directly.
                XElement onlyDescendant = xmlDocument.XPathSelectElement("/system.webServer/security/authentication/windowsAuthentication");

                if (onlyDescendant == null)
                {
                    return false;
                }
                XAttribute attribute = onlyDescendant.Attribute("enabled");

                if (attribute == null)
                {
                    return false;
                }
                // "true" in any letter case gives true. A value such as "1" throws, which is
                // logged and yields false.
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
                // Only the presence of a value is tested; the secret's content is not checked
                // here.
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["JwtTokenSecret"]))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            return false;
        }
    }
}
