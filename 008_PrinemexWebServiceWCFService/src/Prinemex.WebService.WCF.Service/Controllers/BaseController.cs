/*
 * Abstract per-call base for the WCF controllers; AuthenticationController.Logout falls back to
 * its settable AuthenticationContext when given null.
 */
namespace Prinemex.WebService.WCF.Service.Controllers
{
  using Prinemex.WebService.Authentication.Impl;

  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public abstract class BaseController : IBaseController
  {
    public AuthenticationContext AuthenticationContext { get; set; }
  }
}
