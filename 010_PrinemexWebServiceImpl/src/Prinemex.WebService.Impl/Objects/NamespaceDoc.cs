namespace Prinemex.WebService.Objects.Impl
{
	/// <summary>
	/// SpiderDoc Namespace Documentation Tag. DO NOT DELETE!!!
	/// </summary>
	class NamespaceDoc
	{
	}
}
