/*
 * Response container reporting whether a user is valid, plus that user's numeric ID, name and full
 * name.
 */
using System;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Authentication
{
    public interface IUserDetailsResponseContainer : IResponseContainer
    {
        Boolean IsValidUser { get; set; }

        Int64 UserID { get; set; }

        String UserName { get; set; }

        String FullUserName { get; set; }
    }
}
