using System.Collections.ObjectModel;
using System.ServiceModel;
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.Objects.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Directories.DTO.Impl
{
	/// <summary>
	/// Interface of the directories API.
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IDirectoriesControllerDTO
	{
		/// <summary>
		/// Creates a new directory with the specified attributes and returns its new id.
		/// </summary>
		/// <param name="parameter">Defines the directory object which is used for creation such as name, attributes, etc.</param>
		/// <returns>A directory response container.</returns>
		[OperationContract(Name = "Create")]
		DirectoryResponseContainerDTO Create(CreateDirectoryDTO parameter);

		/// <summary>
		/// Creates new directories with the specified attributes and returns its new ids.
		/// </summary>
		/// <param name="parameters">Defines the directory objects which are used for creation such as name, attributes, etc.</param>
		/// <returns>A one per item result of directory response containers.</returns>
		[OperationContract(Name = "CreateBulk")]
		Collection<DirectoryResponseContainerDTO> Create(Collection<CreateDirectoryDTO> parameters);

		/// <summary>
		/// Deletes the specified directory.
		/// </summary>
		/// <param name="parameter">Defines the directory item containing the id of the directory to delete.</param>
		/// <returns>A directory response container.</returns>
		[OperationContract(Name = "Delete")]
		DirectoryResponseContainerDTO Delete(DeleteDirectoryDTO parameter);

		/// <summary>
		/// Deletes the specified directories.
		/// </summary>
		/// <param name="parameters">Defines the directory items each containing the id of the directory to delete.</param>
		/// <returns>A one per item result of directory response containers.</returns>
		[OperationContract(Name = "DeleteBulk")]
		Collection<DirectoryResponseContainerDTO> Delete(Collection<DeleteDirectoryDTO> parameters);

		/// <summary>
		/// Updates the specified directory with the specified attributes.
		/// </summary>
		/// <param name="parameter">Defines the directory to update (containing id for identification) and its specific attributes to update.</param>
		/// <returns>A directory response container.</returns>
		[OperationContract(Name = "Update")]
		DirectoryResponseContainerDTO Update(UpdateDirectoryDTO parameter);

		/// <summary>
		/// Updates the specified directories with the specified attributes.
		/// </summary>
		/// <param name="parameters">Defines the directories to update (containing id for identification) and its specific attributes to update.</param>
		/// <returns>A one per item result of directory response containers.</returns>
		[OperationContract(Name = "UpdateBulk")]
		Collection<DirectoryResponseContainerDTO> Update(Collection<UpdateDirectoryDTO> parameters);

		/// <summary>
		/// Gets the directory with the specified id.
		/// </summary>
		/// <param name="id">Defines the id of the directory to get.</param>
		/// <returns>A directory response container.</returns>
		[OperationContract(Name = "GetDetailsById")]
		DirectoryResponseContainerDTO GetDetails(long id);

		/// <summary>
		/// Gets the details of the specified directory.
		/// </summary>
		/// <param name="parameter">Defines the parameter for the AttributeCollector which collects specific attributes for a specific object type(s).</param>
		/// <returns>A directory response container.</returns>
		[OperationContract(Name = "GetDetails")]
		DirectoryResponseContainerDTO GetDetails(GetDirectoryDetailsDTO parameter);

		/// <summary>
		/// Gets the details of the specified directories.
		/// </summary>
		/// <param name="parameters">Defines the parameter object list for the AttributeCollector which collects specific attributes for a specific object type(s).</param>
		/// <returns>A one per item result of directory response containers.</returns>
		[OperationContract(Name = "GetDetailsBulk")]
		Collection<DirectoryResponseContainerDTO> GetDetails(Collection<GetDirectoryDetailsDTO> parameters);

		/// <summary>
		/// Gets the sub objects (directories and documents) of the specified directory.
		/// </summary>
		/// <param name="parameter">Defines the parameter of the directory containing the id of the directory to get its sub objects.</param>
		/// <returns>A one per sub object result of generic Item response containers (a directory responce container or a document response container).</returns>
		[OperationContract(Name = "GetSubObjects")]
		Collection<ItemResponseContainerDTO> GetSubObjects(GetSubObjectsDTO parameter);

		/// <summary>
		/// Moves a directory to another location.
		/// </summary>
		/// <param name="parameter">Defines the directory which contains the id and the new parent id of the directory.</param>
		/// <returns>A directory response container.</returns>
		[OperationContract(Name = "Move")]
		DirectoryResponseContainerDTO Move(MoveDirectoryDTO parameter);

		/// <summary>
		/// Moves directories to another location.
		/// </summary>
		/// <param name="parameters">Defines the directories which contain the id and the new parent id of the directories.</param>
		/// <returns>A one per item result of directory response containers.</returns>
		[OperationContract(Name = "MoveBulk")]
		Collection<DirectoryResponseContainerDTO> Move(Collection<MoveDirectoryDTO> parameters);

		/// <summary>
		/// Copies a directory to another location.
		/// </summary>
		/// <param name="parameter">Defines the directory which contains the id and the new parent id of the directory.</param>
		/// <returns>A directory response container.</returns>
		[OperationContract(Name = "Copy")]
		DirectoryResponseContainerDTO Copy(CopyDirectoryDTO parameter);

		/// <summary>
		/// Copies directories to another location.
		/// </summary>
		/// <param name="parameters">Defines the directories which contain the id and the new parent id of the directories.</param>
		/// <returns>A one per item result of directory response containers.</returns>
		[OperationContract(Name = "CopyBulk")]
		Collection<DirectoryResponseContainerDTO> Copy(Collection<CopyDirectoryDTO> parameters);

		/// <summary>
		/// Gets the directory rights of the specified directory.
		/// </summary>
		/// <param name="parameter">Defines the directory item containing the id of the directory to get the rights of it.</param>
		/// <returns>A directory rights response container.</returns>
		[OperationContract(Name = "GetDirectoryRights")]
		DirectoryRightsResponseContainerDTO GetDirectoryRights(GetDirectoryRightsDTO parameter);

		/// <summary>
		/// Updates the directory rights of the specified directory.
		/// </summary>
		/// <param name="parameter">Defines the directory rights containing the id of the directory to update the rights of it.</param>
		/// <returns>A directory rights response container.</returns>
		[OperationContract(Name = "UpdateDirectoryRights")]
		DirectoryRightsResponseContainerDTO UpdateDirectoryRights(UpdateDirectoryRightsDTO parameter);

		/// <summary>
		/// Gets a zip contianing a folder structure of the specified directories.
		/// </summary>
		/// <param name="parameters">Defines the directories to download.</param>
		/// <returns>A zip response container.</returns>
		[OperationContract(Name = "DownloadBulk")]
		ZipResponseContainerDTO DownloadBulk(DownloadDirectoriesDTO parameters);

		/// <summary>
		/// Gets a zip contianing a folder structure of the specified directory.
		/// </summary>
		/// <param name="parameter">Defines the directory to download.</param>
		/// <returns>A downloadDirectory response container.</returns>
		[OperationContract(Name = "Download")]
		DownloadDirectoryResponseContainerDTO Download(DownloadDirectoryDTO parameter);
	}
}
