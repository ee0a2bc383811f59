/*
 * Exposes read-only service settings as a chain of interfaces. Each interface extends the previous
 * one with more settings, so an implementer of the last one supplies them all. A consumer holding
 * the base type can test for a later interface before reading the newer settings it adds.
 */
namespace Prinemex.WebService.Configuration
{
	using Prinemex.WebService.Authentication;
	using Prinemex.WebService.Logging;

	public interface IWebServiceConfiguration
	{
		string PrinemexServer { get; }
		string PrinemexDrive { get; }
		string PlugInPath { get; }
		bool ClientSupports64BitID { get; }
		string DefaultUploadLocation { get; }
		int SessionTimeoutMinutes { get; }
		LogLevel LogLevel { get; }
		bool TracingEnabled { get; }
	}

	/// <summary>
	/// Adds cache lifetimes given in minutes, together with the HTML preview cache and template
	/// paths.
	/// </summary>
	public interface IWebServiceConfiguration2 : IWebServiceConfiguration
	{
		int CacheUsersMinutes { get; }
		int CacheUserGroupsMinutes { get; }
		int CacheHtmlPreviewsMinutes { get; }
		string HtmlPreviewsCachePath { get; }
		string HtmlPreviewTemplatesPath { get; }
	}

	public interface IWebServiceConfiguration3 : IWebServiceConfiguration2
	{
		bool EvaluateClientLanguage { get; }
		string Host { get; }
		string AccessToken { get; }
	}

	public interface IWebServiceConfiguration4 : IWebServiceConfiguration3
	{
		string DefaultDomain { get; }
	}

	public interface IWebServiceConfiguration5 : IWebServiceConfiguration4
	{
		EAuthenticationModes AuthenticationModes { get; }
		bool AnonymousAccess { get; }
	}

	public interface IWebServiceConfiguration6 : IWebServiceConfiguration5
	{
		/// <summary>
		/// Nullable, so an implementation can report no value instead of a number.
		/// </summary>
		int? JwtTimeToLiveMinutes { get; }
		string HtmlPreviewMainTemplate { get; }
	}

	public interface IWebServiceConfiguration7 : IWebServiceConfiguration6
	{
		string WorkflowServer { get; }
		bool AttributeNameEqualsColumn { get; }
	}
}
