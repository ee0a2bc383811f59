namespace Prinemex.WebService.WCF.Service.Controllers
{
  using Prinemex.WebService.Common;

  /// <summary>
  /// Marks the WCF service classes (controllers) of the web service.
  /// </summary>
  public interface IBaseController : IControllerBase
  {
  }
}
