using System.Runtime.CompilerServices;

namespace Prinemex.WebService.WebAPI.Logging
{
	/// <summary>
	/// Classes within the Prinemex.WebService.WebAPI.Logging namespace are used for logging purposes within the web API.
	/// </summary>
	[CompilerGenerated]
	class NamespaceDoc
	{
	}
}
