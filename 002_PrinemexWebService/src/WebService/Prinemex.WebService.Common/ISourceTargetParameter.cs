/*
 * Pairs the inherited Item identity with a Target identity for operations that involve two
 * objects.
 */
namespace Prinemex.WebService.Common
{
	using Prinemex.WebService.Objects;

	public interface ISourceTargetParameter : IItemParameter
	{
		IWSObjectIdentity Target { get; set; }
	}
}
