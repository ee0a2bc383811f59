/*
 * Adds the user's domain to the user-details response.
 */
using System;

namespace Prinemex.WebService.Authentication
{
    public interface IUserDetailsResponseContainer2 : IUserDetailsResponseContainer
    {
        String Domain { get; set; }
    }
}
