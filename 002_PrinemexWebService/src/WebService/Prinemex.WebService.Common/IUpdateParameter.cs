/*
 * Derives from the base parameter rather than the item parameter, and sends a full object plus a
 * response detail level instead of only an identity.
 */
namespace Prinemex.WebService.Common
{
	using Prinemex.WebService.Objects;
	using Prinemex.WebService.Response;

	public interface IUpdateParameter : IParameterBase
	{
		IWSObject Item { get; set; }
		ResponseDetailsType ResponseDetails { get; set; }
	}
}
