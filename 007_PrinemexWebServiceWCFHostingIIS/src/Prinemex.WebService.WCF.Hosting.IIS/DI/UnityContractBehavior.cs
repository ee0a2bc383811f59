using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Unity;

namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    /// <summary>
    /// Sets the endpoints IInstanceProvider and applies the 
    /// UnityInstanceContextInitializer service behavior
    /// </summary>
    public class UnityContractBehavior : IContractBehavior
    {
        private readonly IInstanceProvider _instanceProvider;
        private readonly IUnityContainer _container;

        //Set by Unity
        /// <summary>
        /// Initializes a new instance of the <see cref="UnityContractBehavior"/> class.
        /// </summary>
        /// <param name="instanceProvider">The instance provider.</param>
        /// <param name="container">The container.</param>
        public UnityContractBehavior(IInstanceProvider instanceProvider, IUnityContainer container)
        {
            // UnityServiceHost creates one behavior per contract, each with a provider for that
            // contract's type.
            _instanceProvider = instanceProvider;
            _container = container;
        }

        /// <summary>
        /// Applies the dispatch behavior.
        /// </summary>
        /// <param name="contractDescription">The contract description.</param>
        /// <param name="endpoint">The endpoint.</param>
        /// <param name="dispatchRuntime">The dispatch runtime.</param>
        public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
        {
            // Service objects of this contract are then obtained from the Unity provider instead
            // of being created by WCF itself.
            dispatchRuntime.InstanceProvider = _instanceProvider;
            // The initializer attaches the extension that UnityInstanceProvider.GetInstance needs;
            // without it GetInstance throws.
            dispatchRuntime.InstanceContextInitializers.Add(new UnityInstanceContextInitializer());
        }

        /// <summary>
        /// Not used, implemented for completeness
        /// </summary>
        public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// Not used, implemented for completeness
        /// </summary>
        public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        /// <summary>
        /// Not used, implemented for completeness
        /// </summary>
        public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
        {

        }
    }
}
