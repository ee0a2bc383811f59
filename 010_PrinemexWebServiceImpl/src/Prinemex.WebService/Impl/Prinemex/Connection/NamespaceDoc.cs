namespace Prinemex.WebService.Connection.Impl
{
	/// <summary>
	/// Namespace description.
	/// </summary>
	internal class NamespaceDoc
	{

	}
}
