using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web.Hosting;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WCF.Hosting.IIS.Configuration
{
    /// <summary>
    /// Non Sortable Attribute Prodiver
    /// 
    /// Reads non sortable attributes from a config file ("..\NonSortableAttributes.txt").
    /// New line = new attribute with comments (# ...)
    /// </summary>
    public class ConfigFileNonSortableAttributesProvider : INonSortableAttributesProvider
    {
        private ILogging _logger;

        /// <summary>
        /// Creates a new instance of the ConfigFileNonSortableAttributesProvider
        /// </summary>
        /// <param name="logger">Logging service.</param>
        public ConfigFileNonSortableAttributesProvider(ILogging logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Gets the non-sortable attribute-names
        /// </summary>
        /// <returns>Enumeration of non-sortable attributes</returns>
        public IEnumerable<string> GetNonSortableAttributes()
        {
            string nsFile = string.Empty;
            try
            {
                // MapPath turns the app-relative setting into a physical path. A failure here is
                // only logged, and the method still goes on to open the resulting path.
                nsFile = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["NonSortableAttributesFile"]);
            }
            catch (Exception)
            {
                _logger.Write("can not read non-sortable-attributes file path", LogLevel.Warning);
            }
            return ParseFileContent(new FileInfo(nsFile));
        }

        /// <summary>
        /// Parses the file content
        /// </summary>
        /// <param name="inFileInfo">File info object of the non-sortable-attribute-file</param>
        /// <returns></returns>
        private ICollection<string> ParseFileContent(FileInfo inFileInfo)
        {
            // A missing file throws instead of returning an empty list. Read errors after this
            // point give an empty list instead.
            if (!inFileInfo.Exists)
            {
                throw new FileNotFoundException("can not read non-sortable-attributes file");
            }
            ICollection<string> nsAttributes = new List<string>();
            try
            {
                using (StreamReader sr = new StreamReader(inFileInfo.FullName))
                {
                    string line = string.Empty;

                    // Peek returns -1 at the end of the stream, so the last line is read even
                    // without a trailing newline.
                    while (sr.Peek() >= 0)
                    {
                        line = sr.ReadLine();
                        // Empty lines and lines that start with # after trimming are skipped. For
                        // example, "  # note" is dropped and "  Name " adds "Name".
                        if (!(string.IsNullOrEmpty(line) || line.Trim().StartsWith("#")))
                        {
                            nsAttributes.Add(line.Trim());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Write(e.Message, LogLevel.Warning);
                // A read error in the middle of the file returns an empty list, never a truncated
                // one.
                nsAttributes.Clear();
            }
            return nsAttributes;
        }
    }
}
