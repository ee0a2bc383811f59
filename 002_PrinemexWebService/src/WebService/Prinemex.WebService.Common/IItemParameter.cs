/*
 * Adds the identity of the single item an operation targets to the base parameter.
 */
namespace Prinemex.WebService.Common
{
	using Prinemex.WebService.Objects;

	public interface IItemParameter : IParameterBase
	{
		IWSObjectIdentity Item { get; set; }
	}
}
