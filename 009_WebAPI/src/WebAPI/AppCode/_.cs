namespace Prinemex.WebService.WebAPI {

	/// <summary>
	/// This sub-namespace is just here for doc-comment purposes.
	/// Putting doc-comments just above the namespace declaration
	/// has no effect.
	/// </summary>
	internal class NamespaceDoc { }
}
