/*
 * WCF service with one operation that takes no parameters and returns an
 * ISystemDetailsResponseContainer, which wraps an ISystemDetails.
 */
using System.ServiceModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.SystemDetails
{
    [ServiceContract]
    public interface ISystemDetailsController : IControllerBase
    {
        [OperationContract(Name = "GetSystemDetails")]
        ISystemDetailsResponseContainer GetSystemDetails();
    }
}
