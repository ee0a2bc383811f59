/*
 * Asynchronously returns a secret string looked up for a user.
 */
using System;
using System.Threading.Tasks;

namespace Prinemex.WebService.Authentication.JwtAuthentication
{
    public interface IKeyProvider
    {
        Task<String> GetSecretAsync(String user);
    }
}
