using System;
using System.ServiceModel;
using System.ServiceModel.Activation;


namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    /// <summary>
    /// Custom Factory for WCF that creates a Unity-injected ServiceHost.
    /// </summary>
    public class UnityServiceHostFactory : ServiceHostFactory
    {
        // Creates a UnityServiceHost
        /// <summary>
        /// Creates a custom ServiceHost based on the given service type.
        /// </summary>
        /// <param name="serviceType">Type of service to create.</param>
        /// <param name="baseAddresses">Addresses for the service.</param>
        /// <returns>New servicehost.</returns>
        protected override ServiceHost CreateServiceHost(Type serviceType,
                                                         Uri[] baseAddresses)
        {
            //uses the static container of ServiceInitialization
            return new UnityServiceHost(ServiceInitialization.Container, serviceType, baseAddresses);
        }
    }
}
