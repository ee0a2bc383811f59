/*
 * Adds an EAuthenticationModes value on top of the members of ISystemDetails2.
 */
using Prinemex.WebService.Authentication;

namespace Prinemex.WebService.SystemDetails
{
    public interface ISystemDetails3 : ISystemDetails2
    {
        EAuthenticationModes AuthenticationModes { get; set; }
    }
}
