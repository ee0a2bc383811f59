/*
 * Pairs an ErrorCodes value with the identity of the object involved.
 */
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Errors
{
	public interface IPrinemexExceptionDetails
	{
		ErrorCodes ErrorCode { get; set; }
		IWSObjectIdentity ObjectIdentity { get; set; }
	}
}
