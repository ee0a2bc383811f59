using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using Unity;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    /// <summary>
    /// This IInstanceProvider implementation uses a Unity IUnityContainer
    /// to obtain instances of the service class.
    /// 
    /// You can apply this class to your service endpoint using an
    /// IContractBehavior implementation such as UnityContractBehavior.
    /// See UnityServiceHost.cs for an example.
    /// </summary>
    public class UnityInstanceProvider : IInstanceProvider
    {
        private readonly IUnityContainer _container;
        private readonly Type _serviceType;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnityInstanceProvider"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="serviceType">Type of the service.</param>
        /// <exception cref="System.ArgumentNullException">container</exception>
        public UnityInstanceProvider(IUnityContainer container, Type serviceType)
        {
            // Both arguments are required. A null throws when the host is built rather than on the
            // first call.
            _container = container ?? throw new ArgumentNullException("container");
            _serviceType = serviceType ?? throw new ArgumentNullException("serviceType");
        }

        /// <summary>
        /// Returns a service object given the specified System.ServiceModel.InstanceContext
        /// and System.ServiceModel.Channels.Message.
        /// </summary>
        /// <param name="instanceContext">The current <see cref="T:System.ServiceModel.InstanceContext" /> object.</param>
        /// <param name="message">The message that triggered the creation of a service object.</param>
        /// <returns>
        /// The service object.
        /// </returns>
        /// <exception cref="Exception">Prinemex.WebService.WCF.UnityUnityInstanceProvider.GetInstance(): missing UnityInstanceContextExtension</exception>
        public object GetInstance(InstanceContext instanceContext, Message message)
        {
            // UnityInstanceContextInitializer adds this extension. If it is missing, that
            // initializer was not applied to this contract.
            var extension = instanceContext.Extensions.Find<UnityInstanceContextExtension>();
            if (extension == null)
            {
                throw new Exception("Prinemex.WebService.WCF.UnityUnityInstanceProvider.GetInstance(): missing UnityInstanceContextExtension");
            }

            try
            {
                // The service is resolved from the child container of this instance context, so
                // hierarchical lifetimes are scoped to it.
                var childContainer = extension.GetChildContainer(_container);
                return childContainer.Resolve(_serviceType);
            }
            catch (Exception ex)
            {
                if (GlobalLog.Logger != null)
                {
                    GlobalLog.Logger.WriteError(ex);
                }
                // Resolution errors are logged when a global logger exists, and they yield a null
                // instance instead of an exception.
                return null;
            }
            finally
            {
                // The child container is disposed as soon as resolution finishes, whether it
                // succeeded or not. A later GetChildContainer call would create a new child.
                extension.Dispose();
            }

        }

        /// <summary>
        /// Overload of GetInstance - used by the dispatcher to create instance of service.
        /// </summary>
        /// <param name="instanceContext">The instance context.</param>
        /// <returns>
        /// The newly created instance of the service.
        /// </returns>
        public object GetInstance(InstanceContext instanceContext)
        {
            // The other overload ignores the message, so null is passed.
            return GetInstance(instanceContext, null);
        }

        /// <summary>
        /// Called when an System.ServiceModel.InstanceContext object recycles a service object.
        /// </summary>
        /// <param name="instanceContext">The service's instance context.</param>
        /// <param name="instance">The service object to be recycled.</param>
        public void ReleaseInstance(InstanceContext instanceContext, object instance)
        {
            // Disposes the extension's child container again; repeated disposal is harmless
            // because the child is set to null.
            instanceContext.Extensions.Find<UnityInstanceContextExtension>().Dispose();
        }
    }
}
