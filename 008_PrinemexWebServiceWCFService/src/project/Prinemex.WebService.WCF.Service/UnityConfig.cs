/*
 * Maps each WCF service contract interface to its controller class in a Unity container, one
 * RegisterType call per contract, eight in all.
 */
namespace Prinemex.WebService.WCF.Service
{
  using Unity;

  using Prinemex.WebService.WCF.Contracts.Authentication;
  using Prinemex.WebService.WCF.Contracts.Attributes;
  using Prinemex.WebService.WCF.Contracts.Binary;
  using Prinemex.WebService.WCF.Contracts.ChoiceLists;
  using Prinemex.WebService.WCF.Contracts.Directories;
  using Prinemex.WebService.WCF.Contracts.Documents;
  using Prinemex.WebService.WCF.Contracts.ObjectTypes;
  using Prinemex.WebService.WCF.Contracts.Search;
  using Prinemex.WebService.WCF.Service.Controllers;

  public static class UnityConfig
  {
    /// <summary>
    /// Registers the services.
    /// </summary>
    /// <param name="container">The container.</param>
    public static void RegisterServices(IUnityContainer container)
    {
      // With no lifetime manager, Unity builds a new controller on every resolve. Resolving one
      // also needs the container to supply its constructor arguments, such as the inner DTO
      // implementations and, for BinaryController, the mapping manager.
      container.RegisterType<IAuthenticationControllerDTO, AuthenticationController>();
      container.RegisterType<IAttributesControllerDTO, AttributesController>();
      container.RegisterType<IBinaryControllerDTO, BinaryController>();
      container.RegisterType<IChoiceListsControllerDTO, ChoiceListsController>();
      container.RegisterType<IDirectoriesControllerDTO, DirectoriesController>();
      container.RegisterType<IDocumentsControllerDTO, DocumentsController>();
      container.RegisterType<IObjectTypesControllerDTO, ObjectTypesController>();
      container.RegisterType<ISearchControllerDTO, SearchController>();
    }
  }
}
