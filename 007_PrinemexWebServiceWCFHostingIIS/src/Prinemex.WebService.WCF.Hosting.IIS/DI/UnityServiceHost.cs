using System;
using Unity;
using System.ServiceModel;
using System.ServiceModel.Security;

namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    /// <summary>
    /// Creates a ServiceHost for a specified type of service with a
    /// specific base address and Unity container.
    /// </summary>
    public class UnityServiceHost : ServiceHost
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnityServiceHost"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="serviceType">Type of the service.</param>
        /// <param name="baseAddresses">The base addresses.</param>
        public UnityServiceHost(IUnityContainer container, Type serviceType,
                                 params Uri[] baseAddresses)
               : base(serviceType, baseAddresses)
        {
            // Each provider resolves the contract type, not the service type. The container must
            // therefore map each contract interface to its implementation.
            foreach (var cd in ImplementedContracts.Values)
            {
                // Add a UnityContractBehavior to the service endpoint
                // to be able to resolve the service type in the UnityInstanceProvider (next line)
                var unityContractBehavior = new UnityContractBehavior(new UnityInstanceProvider(container, cd.ContractType), container);
                // Behaviors: the same collection as ContractBehaviors, whose getter Mono does not implement
                cd.Behaviors.Add(unityContractBehavior);
            }

            //custom authentication
            this.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = UserNamePasswordValidationMode.Custom;
            // Resolved from the container, so the CompositionRoot registration decides which
            // validator runs. Custom mode tells WCF to use it, and TryUserNameAuthentication calls
            // it too.
            this.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = container.Resolve<System.IdentityModel.Selectors.UserNamePasswordValidator>();
        }

        /// <summary>
        /// Before the runtime is built: lets operations returning a Task{TResult} answer with the task's result
        /// where the WCF runtime treats them as synchronous, and gives the synchronous operations their known types (Mono).
        /// </summary>
        protected override void OnOpening()
        {
            // Runs before base.OnOpening builds the runtime, so operation behaviors added here
            // still take effect.
            foreach (var endpoint in Description.Endpoints)
            {
                TaskResultOperationBehavior.ApplyTo(endpoint.Contract);
                Prinemex.WebService.WCF.Contracts.KnownTypesSerializerOperationBehavior.ApplyTo(endpoint.Contract);
            }
            base.OnOpening();
        }
    }
}
