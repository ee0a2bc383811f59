using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using FluentValidation;
using FluentValidation.Results;

namespace Prinemex.WebService.WCF.Hosting.IIS.Validation
{
    /// <summary>
    /// Behavior to add fluent validation support to endpoint
    /// </summary>
    public class FluentValidationBehavior:IEndpointBehavior
    {
        #region Implementation of IEndpointBehavior

        /// <summary>
        /// There is nothing necessary here.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="bindingParameters"></param>
        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
            
        }

        /// <summary>
        /// Adds our fluent validation support to the client.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="clientRuntime"></param>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // A new inspector is added to each client operation of a client built with this
            // behavior.
            foreach (var operation in clientRuntime.ClientOperations)
            {
                operation.ClientParameterInspectors.Add(new FluentValidationParameterInspector());
            }
        }

        /// <summary>
        /// Adds our fluent validation support to the service.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="endpointDispatcher"></param>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Parameter inspectors run before the operation is invoked, so a validation fault
            // reaches the caller before service code runs.
            foreach (DispatchOperation operation in endpointDispatcher.DispatchRuntime.Operations)
            {
                operation.ParameterInspectors.Add(new FluentValidationParameterInspector());
            }
        }

        /// <summary>
        /// There is nothing necessary here.
        /// </summary>
        /// <param name="endpoint"></param>
        public void Validate(ServiceEndpoint endpoint){}
        #endregion
    }

    /// <summary>
    /// Adds the fluent validation extension to the service
    /// </summary>
    public class FluentValidationBehaviorExtensionElement : BehaviorExtensionElement
    {
        #region Overrides of BehaviorExtensionElement

        /// <summary>
        ///  Creates a new <see cref="FluentValidationBehavior"/>.
        /// </summary>
        /// <returns></returns>
        protected override object CreateBehavior()
        {
            // Lets configuration files attach the behavior by name; BehaviorType must stay the
            // type returned here.
            return new FluentValidationBehavior();
        }

        /// <summary>
        ///  The type of of the behavior.
        /// </summary>
        public override System.Type BehaviorType
        {
            get { return typeof(FluentValidationBehavior); }
        }

        #endregion
    }
}
