/*
 * WCF service contract, built on IControllerBase, with one GetAttributes operation that takes an
 * object parameter and returns a response container.
 */
using System.ServiceModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Attributes
{
    [ServiceContract]
    public interface IAttributesController : IControllerBase
    {
        [OperationContract(Name = "GetAttributes")]
        IResponseContainer GetAttributes(IWSObjectParameter parameter);
    }
}
