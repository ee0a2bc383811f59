using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    // This class encapsulates a behavior extension that adds a
    // UnityInstanceContextExtension to the InstanceContext for the service.
    // This extension takes care of creating and disposing a child container
    // for each service instance.
    internal sealed class UnityInstanceContextInitializer : IInstanceContextInitializer
    {
        /// <summary>
        /// Runs once for each new InstanceContext, before the instance provider is asked for the
        /// service object, so GetInstance can find the extension.
        /// </summary>
        public void Initialize(System.ServiceModel.InstanceContext instanceContext, Message message)
        {
            // This is where we add an extension to add a child container
            instanceContext.Extensions.Add(new UnityInstanceContextExtension());
        }
    }
}
