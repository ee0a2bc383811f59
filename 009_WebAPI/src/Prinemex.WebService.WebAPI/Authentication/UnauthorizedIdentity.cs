/*
 * Supplies an identity whose name and authentication type are settable but which always reports
 * itself as not authenticated.
 */
using System.Security.Principal;

namespace Prinemex.WebService.WebAPI.Authentication
{
  public class UnauthorizedIdentity : IIdentity
  {
    public string Name { get; set; }

    public string AuthenticationType { get; set; }

    public bool IsAuthenticated => false;

    public UnauthorizedIdentity(string name)
    {
      this.Name = name;
    }
  }
}
