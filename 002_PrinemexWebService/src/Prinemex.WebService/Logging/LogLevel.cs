namespace Prinemex.WebService.Logging
{
	/// <summary>
	/// Log levels, from the least to the most verbose. The code spells several levels in more than one way;
	/// names of the same level share its value.
	/// </summary>
	public enum LogLevel
	{
		None = 0,

		FATAL = 1,

		Error = 2,
		ERROR = Error,
		eError = Error,
		LogError = Error,

		Warning = 3,
		WARNING = Warning,
		Warn = Warning,
		WARN = Warning,
		LogWarning = Warning,

		Info = 4,
		INFO = Info,
		INFORMATION = Info,
		Informational = Info,
		eInfo = Info,
		NOTICE = Info,

		Debug = 5,
		DEBUG = Debug,
		eDebug = Debug,
		DebugNoramal = Debug,

		Trace = 6,
		DebugVerbose = Trace,
		Verbose = Trace,
		VERBOSE = Trace,
		Detail = Trace
	}
}
