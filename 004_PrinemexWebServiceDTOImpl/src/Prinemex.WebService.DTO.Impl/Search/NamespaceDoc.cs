namespace Prinemex.WebService.Search.DTO.Impl
{
	/// <summary>
	/// This is a dummy-class used for documentation purposes only.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
