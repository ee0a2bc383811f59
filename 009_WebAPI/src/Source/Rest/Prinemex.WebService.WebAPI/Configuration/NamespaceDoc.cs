/// <summary>
/// This namespace contains configuration and settings for the prinemex WEB API application.
/// </summary>
namespace Prinemex.WebService.WebAPI.Configuration
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// This class has no members; it only carries the namespace summary above.
	/// </summary>
	[CompilerGenerated]
    internal class NamespaceDoc
	{
	}
}
