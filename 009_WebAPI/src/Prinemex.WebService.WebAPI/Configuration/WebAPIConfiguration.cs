/*
 * Adds three settings on top of the previous configuration level. Each is read from configuration
 * on every access, with a default of null for the two strings and false for
 * AttributeNameEqualsColumn.
 */
using System.Net.NetworkInformation;
using Prinemex.WebService.Configuration;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.Configuration
{
	public class WebAPIConfiguration7 : WebAPIConfiguration6, IWebAPIConfiguration7
	{
		public WebAPIConfiguration7(ILogging logger) : base(logger)
		{
		}

		/// <summary>
		/// Comma-separated header names that InitializeLog4NetHttpHeadersPropertyHandler splits,
		/// trims and copies into the log properties.
		/// </summary>
		public string LogHttpHeaders
		{
			get
			{
				return ReadFromConfig<string>("LogHttpHeaders", null);
			}
		}

		public string WorkflowServer
		{
			get
			{
				return ReadFromConfig<string>("WorkflowServer", null);
			}
		}

		public bool AttributeNameEqualsColumn
		{
			get
			{
				return ReadFromConfig<bool>("AttributeNameEqualsColumn", false);
			}
		}
	}
}
