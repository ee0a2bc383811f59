/*
 * Adds an AuthenticationCallContextInitializer to every operation of the endpoint when WCF builds
 * its dispatch runtime, so that authentication runs before each operation is invoked. The other
 * behavior methods do nothing. ServiceInitialization.Logger is read when the dispatch behavior is
 * applied, so it has to be set before the service host opens.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Prinemex.WebService.WCF.Hosting.IIS.PlugIns;

namespace Prinemex.WebService.WCF.Hosting.IIS.Authentication
{
    /// <summary>
    /// Description of AuthenticationBehavior.
    /// </summary>
    public class AuthenticationBehavior : IEndpointBehavior
    {
        #region IEndpointBehavior interface implementation
        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Each operation gets its own initializer instance, and all of them share the same
            // logger.
            foreach (var operation in endpointDispatcher.DispatchRuntime.Operations)
            {
                operation.CallContextInitializers.Add(new AuthenticationCallContextInitializer(ServiceInitialization.Logger));
            }
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
        #endregion

    }
}
