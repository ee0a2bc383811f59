using System;
using System.Collections.Generic;
using System.Globalization;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.I18N
{
    /// <summary>
    /// Provides the texts of the web service (names of the virtual and relational attributes, translated
    /// history actions) in English and German; other languages get the English texts.
    /// </summary>
    public class LanguageResourcesProvider : ILanguageResourcesProvider
    {
        /// <summary>
        /// The resource key of the relational attribute "sub objects" of folders.
        /// </summary>
        public const string REL_Folder_SubObjects = "REL_Folder_SubObjects";

        private const string DefaultLanguage = "en";

        private static readonly Dictionary<string, Dictionary<string, string>> resources =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "en", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                    {
                        { "TxtObjectPath", "Object path" },
                        { "TxtColumnDOCPATH", "Document path" },
                        { "TxtObjectType", "Object type" },
                        { "TxtLocked", "Locked" },
                        { "TxtOwner", "Owner" },
                        { "TxtObjectStatus", "Object status" },
                        { "TxtWorkLockUser", "Work lock user" },
                        { "TxtCheckedOut", "Checked out" },
                        { "TxtCheckedOutBy", "Checked out by" },
                        { "TxtCheckoutPath", "Checkout path" },
                        { "TxtProxyLockDate", "Proxy lock date" },
                        { "TxtProxyLockServer", "Proxy lock server" },
                        { "CompleteBinaryFulltext", "Full text" },
                        { REL_Folder_SubObjects, "Sub objects" }
                    }
                },
                {
                    "de", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                    {
                        { "TxtObjectPath", "Objektpfad" },
                        { "TxtColumnDOCPATH", "Dokumentpfad" },
                        { "TxtObjectType", "Objekttyp" },
                        { "TxtLocked", "Gesperrt" },
                        { "TxtOwner", "Besitzer" },
                        { "TxtObjectStatus", "Objektstatus" },
                        { "TxtWorkLockUser", "Arbeitssperre durch" },
                        { "TxtCheckedOut", "Ausgecheckt" },
                        { "TxtCheckedOutBy", "Ausgecheckt von" },
                        { "TxtCheckoutPath", "Auscheckpfad" },
                        { "TxtProxyLockDate", "Proxy-Sperrdatum" },
                        { "TxtProxyLockServer", "Proxy-Sperrserver" },
                        { "CompleteBinaryFulltext", "Volltext" },
                        { REL_Folder_SubObjects, "Unterobjekte" }
                    }
                }
            };

        private readonly ILogging logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageResourcesProvider"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public LanguageResourcesProvider(ILogging logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Gets the text of a resource in a language (falling back to English).
        /// </summary>
        /// <param name="lcid">The language (LCID).</param>
        /// <param name="resourceKey">The key of the resource.</param>
        /// <returns>The text, or null if there is no resource with the key.</returns>
        public string GetTranslatedString(int lcid, string resourceKey)
        {
            if (string.IsNullOrEmpty(resourceKey))
            {
                return null;
            }

            string text;
            Dictionary<string, string> texts;
            if (resources.TryGetValue(GetLanguage(lcid), out texts) && texts.TryGetValue(resourceKey, out text))
            {
                return text;
            }

            if (resources[DefaultLanguage].TryGetValue(resourceKey, out text))
            {
                return text;
            }

            if (logger != null)
            {
                logger.Write(string.Format("LanguageResourcesProvider: No text for '{0}' (LCID {1}).", resourceKey, lcid), LogLevel.Debug);
            }
            return null;
        }

        private string GetLanguage(int lcid)
        {
            try
            {
                return CultureInfo.GetCultureInfo(lcid).TwoLetterISOLanguageName;
            }
            catch (CultureNotFoundException)
            {
                if (logger != null)
                {
                    logger.Write(string.Format("LanguageResourcesProvider: Unknown LCID {0}.", lcid), LogLevel.Debug);
                }
                return DefaultLanguage;
            }
        }
    }
}
