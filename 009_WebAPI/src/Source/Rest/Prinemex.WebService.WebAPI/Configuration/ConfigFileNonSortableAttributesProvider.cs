using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WebAPI.Common;

namespace Prinemex.WebService.WebAPI.Configuration
{
	/// <summary>
	/// Implementation of INonSortableAttributesProvider as file based Provider. Uses the application settings ("NonSortableAttributesFile")
	///  file path as file path (f.e. "NonSorttableAttributes.config), Uses the base application folder as default folder.
	/// </summary>
	public class ConfigFileNonSortableAttributesProvider : INonSortableAttributesProvider
	{
		private ILogging _logger;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="logger"></param>
		public ConfigFileNonSortableAttributesProvider(ILogging logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// Builds file info from application settings. Uses settings file content as return data
		/// </summary>
		/// <returns>collection of attribute names</returns>
		public IEnumerable<string> GetNonSortableAttributes()
		{
			string fileName = String.Empty;
			try
			{
				// If the setting cannot be resolved, fileName stays empty and is still passed on
				// below.
				fileName = Utils.MapPath(ConfigurationManager.AppSettings["NonSortableAttributesFile"]);
			}
			catch (Exception)
			{
				_logger.Write("can not read non-sortable-attributes file path", LogLevel.LogError);
			}
			return ParseFileContent(new FileInfo(fileName));
		}

		/// <summary>
		/// Reads content from attribute file and parses content
		/// </summary>
		/// <param name="inFileInfo"></param>
		/// <returns></returns>
		private ICollection<string> ParseFileContent(FileInfo inFileInfo)
		{
			if (!inFileInfo.Exists)
			{
				// A missing file throws instead of returning an empty list.
				throw new FileNotFoundException("can not read non-sortable-attributes file");
			}

			ICollection<string> data = new List<string>();

			try
			{
				using (StreamReader streamReader = new StreamReader(inFileInfo.FullName))
				{
					String line = String.Empty;
					// Reads to the end of the file. Peek returns -1 once no characters are left.
					while(streamReader.Peek() >= 0 )
					{
						line = streamReader.ReadLine();
						// Lines that are empty or start with '#' after trimming are skipped. For
						// example, "  # note" is dropped and " Title " is stored as "Title".
						if (!String.IsNullOrEmpty(line) && !line.Trim().StartsWith("#"))
						{
							data.Add(line.Trim());
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Write(ex.Message, LogLevel.LogError);
				// On a read error the whole list is dropped, so callers never get a partial list.
				data.Clear();
			}
			return data;
		}
	}
}
