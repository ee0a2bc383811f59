namespace Prinemex.WebService.Directories.Impl
{
	/// <summary>
	/// Namespace description.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
