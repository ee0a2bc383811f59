/*
 * Exposes directory management over WCF: create, delete, update, details, sub-object listing,
 * move, copy, rights and download. Each operation is forwarded unchanged to an injected inner
 * directories implementation. Most come in pairs, one taking a single DTO and one taking a
 * Collection, and each overload calls the inner overload of the same shape, so batch handling is
 * decided entirely by the inner layer. Inside the namespace, the alias WCF points at the directory
 * contracts namespace. That is how WCF.IDirectoriesControllerDTO names the service contract while
 * Directories.DTO.Impl names the inner interface.
 */
using Prinemex.WebService.Binary.DTO;

namespace Prinemex.WebService.WCF.Service.Controllers
{
  using System;
  using System.Collections.ObjectModel;
  using Prinemex.WebService.Directories.DTO;
  using Prinemex.WebService.Response.DTO;
  using WCF = Prinemex.WebService.WCF.Contracts.Directories;

  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public class DirectoriesController : BaseController, WCF.IDirectoriesControllerDTO, Directories.DTO.Impl.IDirectoriesControllerDTO
  {
    /// <summary>
    /// Sole collaborator; every public method calls it with the same argument and returns its
    /// result as is.
    /// </summary>
    private readonly Directories.DTO.Impl.IDirectoriesControllerDTO _directoriesControllerDTO;

    public DirectoriesController(Directories.DTO.Impl.IDirectoriesControllerDTO directoriesControllerDTO)
    {
      // The null-coalescing throw makes a missing dependency fail at construction instead of on
      // the first operation.
      _directoriesControllerDTO = directoriesControllerDTO ?? throw new ArgumentNullException(nameof(directoriesControllerDTO));
    }

    #region Methods

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DirectoryResponseContainerDTO Create(CreateDirectoryDTO parameter)
    {
      return _directoriesControllerDTO.Create(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DirectoryResponseContainerDTO> Create(Collection<CreateDirectoryDTO> parameters)
    {
      return _directoriesControllerDTO.Create(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DirectoryResponseContainerDTO Delete(DeleteDirectoryDTO parameter)
    {
      return _directoriesControllerDTO.Delete(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DirectoryResponseContainerDTO> Delete(Collection<DeleteDirectoryDTO> parameters)
    {
      return _directoriesControllerDTO.Delete(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DirectoryResponseContainerDTO Update(UpdateDirectoryDTO parameter)
    {
      return _directoriesControllerDTO.Update(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DirectoryResponseContainerDTO> Update(Collection<UpdateDirectoryDTO> parameters)
    {
      return _directoriesControllerDTO.Update(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DirectoryResponseContainerDTO GetDetails(long id)
    {
      return _directoriesControllerDTO.GetDetails(id);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DirectoryResponseContainerDTO GetDetails(GetDirectoryDetailsDTO parameter)
    {
      return _directoriesControllerDTO.GetDetails(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DirectoryResponseContainerDTO> GetDetails(Collection<GetDirectoryDetailsDTO> parameters)
    {
      return _directoriesControllerDTO.GetDetails(parameters);
    }

    /// <summary>
    /// Returns ItemResponseContainerDTO, brought in from the Binary DTO namespace by the using
    /// above the namespace, rather than a directory container.
    /// </summary>
    public Collection<ItemResponseContainerDTO> GetSubObjects(GetSubObjectsDTO parameter)
    {
      return _directoriesControllerDTO.GetSubObjects(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DirectoryResponseContainerDTO Move(MoveDirectoryDTO parameter)
    {
      return _directoriesControllerDTO.Move(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DirectoryResponseContainerDTO> Move(Collection<MoveDirectoryDTO> parameters)
    {
      return _directoriesControllerDTO.Move(parameters);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DirectoryResponseContainerDTO Copy(CopyDirectoryDTO parameter) 
    {
      return _directoriesControllerDTO.Copy(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public Collection<DirectoryResponseContainerDTO> Copy(Collection<CopyDirectoryDTO> parameters) 
    {
      return _directoriesControllerDTO.Copy(parameters);
    }

    /// <summary>
    /// Reading and updating rights use their own response type,
    /// DirectoryRightsResponseContainerDTO, and have no collection overloads.
    /// </summary>
    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DirectoryRightsResponseContainerDTO GetDirectoryRights(GetDirectoryRightsDTO parameter)
    {
      return _directoriesControllerDTO.GetDirectoryRights(parameter);
    }

    [System.ServiceModel.OperationBehavior(Impersonation = System.ServiceModel.ImpersonationOption.Allowed)]
    public DirectoryRightsResponseContainerDTO UpdateDirectoryRights(UpdateDirectoryRightsDTO parameter)
    {
      return _directoriesControllerDTO.UpdateDirectoryRights(parameter);
    }

    /// <summary>
    /// Takes one DTO describing the directories to fetch and returns a single zip response
    /// container, unlike the per-item collections of the other batch operations.
    /// </summary>
    public ZipResponseContainerDTO DownloadBulk(DownloadDirectoriesDTO parameters)
    {
      return _directoriesControllerDTO.DownloadBulk(parameters);
    }

    /// <summary>
    /// Like DownloadBulk and GetSubObjects, this operation has no OperationBehavior attribute, so
    /// it does not opt in to caller impersonation.
    /// </summary>
    public DownloadDirectoryResponseContainerDTO Download(DownloadDirectoryDTO parameter)
    {
      return _directoriesControllerDTO.Download(parameter);
    }

    #endregion
  }
}
