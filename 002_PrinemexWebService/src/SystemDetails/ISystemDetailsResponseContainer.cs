/*
 * The property is typed as the base ISystemDetails, so reading DefaultDomain or
 * AuthenticationModes needs a cast.
 */
using Prinemex.WebService.Response;

namespace Prinemex.WebService.SystemDetails
{
    public interface ISystemDetailsResponseContainer : IResponseContainer
    {
        ISystemDetails SystemDetails { get; set; }
    }
}
