namespace Prinemex.WebService.Authentication.DTO.Impl
{
	/// <summary>
	/// Documents the <see cref="NamespaceDoc"/> class.
	/// </summary>
	// ReSharper disable once ClassNeverInstantiated.Global
	internal class NamespaceDoc
	{
	}
}
