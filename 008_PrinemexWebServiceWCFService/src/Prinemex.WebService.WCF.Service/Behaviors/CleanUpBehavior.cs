namespace Prinemex.WebService.WCF.Service.Behaviors
{
  using System;
  using System.ServiceModel;
  using System.ServiceModel.Description;
  using System.ServiceModel.Dispatcher;

  using Prinemex.WebService.Authentication.Impl;
  using Prinemex.WebService.Connection.Impl;
  using Prinemex.WebService.Context;
  using Prinemex.WebService.Context.Impl;
  using Prinemex.WebService.Logging.Impl;

  /// <summary>
  /// An endpoint behavior which cleans up after each operation, i.e. returns the request's prinemex connection
  /// and releases the authentication and request contexts of the call.
  /// </summary>
  public class CleanUpBehavior : IEndpointBehavior
  {
    public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
    }

    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
      foreach (var operation in endpointDispatcher.DispatchRuntime.Operations)
      {
        operation.CallContextInitializers.Add(new CleanUpCallContextInitializer());
      }
    }

    public void Validate(ServiceEndpoint endpoint)
    {
    }
  }

  /// <summary>
  /// Does the clean up of <see cref="CleanUpBehavior"/> after the operation was invoked.
  /// </summary>
  internal class CleanUpCallContextInitializer : ICallContextInitializer
  {
    public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, System.ServiceModel.Channels.Message message)
    {
      return null;
    }

    public void AfterInvoke(object correlationState)
    {
      try
      {
        // Last access for closing if necessary
        IRequestContext requestContext = RequestContext.Current;
        if (requestContext != null && requestContext.RequestConnection != null)
        {
          ((IConnection)requestContext.RequestConnection).LastUsed = DateTime.Now;
        }

        // Cleanup after authentication
        PrinemexConnectionManager.CleanUpCallContext(AuthenticationContext.Current);

        // Release references to local objects
        AuthenticationContext.Current = null;
        RequestContext.Current = null;
      }
      catch (Exception ex)
      {
        if (GlobalLog.Logger != null)
        {
          GlobalLog.Logger.WriteError(ex);
        }
      }
    }
  }
}
