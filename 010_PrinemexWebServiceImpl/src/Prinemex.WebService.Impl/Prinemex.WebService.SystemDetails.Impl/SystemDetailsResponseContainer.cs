/*
 * Response container that holds one system details object; it stays null until a caller sets it.
 */
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.SystemDetails.Impl
{
    public class SystemDetailsResponseContainer : ResponseContainer, ISystemDetailsResponseContainer
    {
        public ISystemDetails SystemDetails { get; set; }
    }
}
