/*
 * Declares the directory service contract. Create, delete, update, details, move and copy each
 * come as a single-item operation and as a bulk overload that takes a collection. It also covers
 * sub-object listing, reading and updating rights, and zip download. Every operation's wire name
 * is set explicitly, which keeps the overloaded methods distinct, since a WCF contract needs
 * unique operation names.
 */
namespace Prinemex.WebService.Directories
{
	using System.Collections.ObjectModel;
	using System.ServiceModel;
	using System.ServiceModel.Web;

	using Prinemex.WebService.Binary;
	using Prinemex.WebService.Rights;
	using Prinemex.WebService.Common;
	using Prinemex.WebService.Response;

	[ServiceContract]
	public interface IDirectoriesController : IControllerBase, ICommonBase
	{
		[OperationContract(Name = "Create")]
		IResponseContainer Create(ICreateDirectoryParameter parameter);
		/// <summary>
		/// Bulk overloads return a collection of containers rather than a single container.
		/// </summary>
		[OperationContract(Name = "CreateBulk")]
		Collection<IResponseContainer> Create(Collection<ICreateDirectoryParameter> parameters);

		[OperationContract(Name = "Delete")]
		IResponseContainer Delete(IDeleteDirectoryParameter parameter);
		[OperationContract(Name = "DeleteBulk")]
		Collection<IResponseContainer> Delete(Collection<IDeleteDirectoryParameter> parameters);

		[OperationContract(Name = "Update")]
		IResponseContainer Update(IUpdateDirectoryParameter parameter);
		[OperationContract(Name = "UpdateBulk")]
		Collection<IResponseContainer> Update(Collection<IUpdateDirectoryParameter> parameters);

		/// <summary>
		/// Looks up a directory by numeric id alone, separately from the parameter-based
		/// GetDetails.
		/// </summary>
		[OperationContract(Name = "GetDetailsById")]
		IResponseContainer GetDetails(long id);

		[OperationContract(Name = "GetDetails")]
		IResponseContainer GetDetails(IDetailDirectoryParameter parameter);
		[OperationContract(Name = "GetDetailsBulk")]
		Collection<IResponseContainer> GetDetails(Collection<IDetailDirectoryParameter> parameters);

		/// <summary>
		/// Returns a collection even though it takes a single parameter.
		/// </summary>
		[OperationContract(Name = "GetSubObjects")]
		Collection<IResponseContainer> GetSubObjects(ISubObjectsParameter parameter);

		[OperationContract(Name = "Move")]
		IResponseContainer Move(IMoveDirectoryParameter parameter);
		[OperationContract(Name = "MoveBulk")]
		Collection<IResponseContainer> Move(Collection<IMoveDirectoryParameter> parameters);

		[OperationContract(Name = "Copy")]
		IResponseContainer Copy(ICopyDirectoryParameter parameter);
		[OperationContract(Name = "CopyBulk")]
		Collection<IResponseContainer> Copy(Collection<ICopyDirectoryParameter> parameters);

		[OperationContract(Name = "GetDirectoryRights")]
		IDirectoryRightsResponseContainer GetDirectoryRights(IGetDirectoryRightsParameter parameter);

		[OperationContract(Name = "UpdateDirectoryRights")]
		IDirectoryRightsResponseContainer UpdateDirectoryRights(IUpdateDirectoryRightsParameter parameter);

		[OperationContract(Name = "DownloadBulk")]
		IZipResponseContainer DownloadBulk(ICreateZipParameter parameters);

		/// <summary>
		/// Has no OperationContract attribute, so it is not exposed as an operation of this service
		/// contract.
		/// </summary>
		IDownloadDirectoryResponseContainer Download(IDownloadFolderParameter parameter);
	}
}
