/*
 * Writes log messages prefixed with the calling method's "Type.Method(): ", found by taking one
 * frame up the current stack trace.
 */
using Prinemex.WebService.Logging;
using System.Diagnostics;
using System.Web;

namespace Prinemex.WebService.WebAPI.Logging
{
	public class LoggingHelper
	{
		public static void Write(ILogging logger, string message)
		{
			// Frame 0 is this Write method, so frame 1 is its caller. A call from Foo.Bar produces
			// "Foo.Bar(): message".
			StackFrame callStack = new StackTrace().GetFrame(1);
			string method = string.Empty;

			if (callStack != null)
			{
#pragma warning disable S3265
				method = callStack.GetMethod().DeclaringType.Name + "." + callStack.GetMethod().Name + "(): ";
#pragma warning restore S3265
			}

			// This overload always logs at Debug. The other overload takes the level from its
			// caller.
			logger.Write(method + message, LogLevel.Debug);
		}

		public static void Write(ILogging logger, string message, LogLevel logLevel)
		{
			StackFrame callStack = new StackTrace().GetFrame(1);
			string method = string.Empty;

			if (callStack != null)
			{
#pragma warning disable S3265
				method = callStack.GetMethod().DeclaringType.Name + "." + callStack.GetMethod().Name + "(): ";
#pragma warning restore S3265
			}

			logger.Write(method + message, logLevel);
		}

		public static string RequestUserToString(HttpRequest request)
		{
			if (request == null)
			{
				return string.Empty;
			}

			// Returns "User-IP: " followed by the client host address. A null request yields an
			// empty string.
			return "User-IP: " + request.UserHostAddress;
		}
	}
}
