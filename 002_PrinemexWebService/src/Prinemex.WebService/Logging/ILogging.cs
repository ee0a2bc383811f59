/*
 * Declares a logger contract for messages with or without a level, exceptions, and setting the
 * level.
 */
namespace Prinemex.WebService.Logging
{
	using System;

	public interface ILogging
	{
		void Write(string message);

		void Write(string message, LogLevel logLevel);

		void WriteError(Exception exception);

		void SetLogLevel(LogLevel logLevel);
	}
}
