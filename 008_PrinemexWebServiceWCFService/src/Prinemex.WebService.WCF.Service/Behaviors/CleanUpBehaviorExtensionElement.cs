namespace Prinemex.WebService.WCF.Service.Behaviors
{
  using System;
  using System.ServiceModel.Configuration;

  /// <summary>
  /// Makes the <see cref="CleanUpBehavior"/> available to the endpoint behaviors of the web.config.
  /// </summary>
  public class CleanUpBehaviorExtensionElement : BehaviorExtensionElement
  {
    protected override object CreateBehavior()
    {
      return new CleanUpBehavior();
    }

    public override Type BehaviorType
    {
      get { return typeof(CleanUpBehavior); }
    }
  }
}
