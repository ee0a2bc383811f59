/// <summary>
/// This namespace contains HTTP action filters.
/// </summary>
namespace Prinemex.WebService.WebAPI.ActionFilters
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
