namespace Prinemex.WebService.Response.Impl
{
	/// <summary>
	/// SpiderDoc Namespace Documentation Tag. DO NOT DELETE!!!
	/// </summary>
	class NamespaceDoc
	{
	}
}
