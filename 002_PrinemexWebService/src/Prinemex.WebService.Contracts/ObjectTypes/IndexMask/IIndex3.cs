/*
 * Adds vector and type-specific details, nullable size and digit limits, and an always-modifiable
 * flag.
 */
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.ObjectTypes.IndexMask
{
	public interface IIndex3 : IIndex2
	{
		IVectorDetails VectorDetails { get; set; }
		ITypeSpecificDetails TypeSpecificDetails { get; set; }

		int? MaxSize { get; set; }
		bool AlwaysModifiable { get; set; }

		int? PreDigits { get; set; }
		int? PostDigits { get; set; }
	}
}
