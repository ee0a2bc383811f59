using System.Web.Http;

namespace Prinemex.WebService.WebAPI.Logging
{
	internal class LoggingConfig
	{
		internal static void Register(HttpConfiguration config)
		{
			// Adding a global delegation message handler to track user requests.
			GlobalConfiguration.Configuration.MessageHandlers.Add(new InitializeLog4NetHttpHeadersPropertyHandler());
			// Handlers run in the order added, so the header properties are set before
			// LoggingHandler writes its entries.
			GlobalConfiguration.Configuration.MessageHandlers.Add(new LoggingHandler(Global.Logger));
			config.Filters.Add(new LoggingActionFilter(Global.Logger));
		}
	}
}
