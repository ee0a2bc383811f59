using System.Collections.ObjectModel;
using System.ServiceModel;
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.Directories.DTO;
using Prinemex.WebService.Directories.DTO.Impl;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.WCF.Contracts;

namespace Prinemex.WebService.WCF.Clients.Directories
{
	/// <summary>
	/// The controller client for client/server communication regarding the management of directories.
	/// </summary>
	public class DirectoriesControllerClient
		:ClientBase<Contracts.Directories.IDirectoriesControllerDTO>, 
		Contracts.Directories.IDirectoriesControllerDTO, 
		IDirectoriesControllerDTO
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="DirectoriesControllerClient"/> class.
		/// </summary>
		/// <param name="endpointSettings">The endpoint settings.</param>
		public DirectoriesControllerClient
		(
			ServiceEndpointSettings endpointSettings
		) 
			: base
			(
				endpointSettings.EndpointBinding,
				endpointSettings.EndpointAddress
			)
		{
			// Mono passes the contract's known types to the serializer only this way (KnownTypesSerializerOperationBehavior)
			KnownTypesSerializerOperationBehavior.ApplyTo(this.Endpoint.Contract);
		}

		// Implementation of Directories.DTO.Impl.IDirectoriesControllerDTO

			/// <summary>
			/// Creates a new directory.
			/// </summary>
			/// <remarks>
			/// The name (as well as other properties) is specified in the parameter.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the creation of a directory.</param>
			/// <returns>Directory details of the directory that was created.</returns>
		public DirectoryResponseContainerDTO Create
		(
			CreateDirectoryDTO parameter
		)
		{
			// The cast selects the DTO.Impl member. Every operation below except GetSubObjects
			// goes through it.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Create
			(
				parameter
			);
		}

			/// <summary>
			/// Creates new directories (bulk operation).
			/// </summary>
			/// <remarks>
			/// The names (as well as other properties) are specified in the parameters.
			/// </remarks>
			/// <param name="parameters">Parameters for/with the creation of directories.</param>
			/// <returns>Directory details of the directories that were created.</returns>
		public Collection<DirectoryResponseContainerDTO> Create
		(
			Collection<CreateDirectoryDTO> parameters
		)
		{
			// Bulk call: the whole collection is sent as one request. A fault throws here, and no
			// per-item results are returned.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Create
			(
				parameters
			);
		}

			/// <summary>
			/// Deletes a directory.
			/// </summary>
			/// <remarks>The identifier is specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for deletion of a directory.</param>
			/// <returns>Directory details of the directory that was deleted.</returns>
		public DirectoryResponseContainerDTO Delete
		(
			DeleteDirectoryDTO parameter
		)
		{
			// Blocks until the service replies or the binding's SendTimeout elapses; the latter
			// raises TimeoutException.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Delete
			(
				parameter
			);
		}

			/// <summary>
			/// Deletes directories (bulk operation).
			/// </summary>
			/// <param name="parameters">Parameters for deletion of directories.</param>
			/// <returns>Directory details of the directories that were deleted.</returns>
		public Collection<DirectoryResponseContainerDTO> Delete
		(
			Collection<DeleteDirectoryDTO> parameters
		)
		{
			// One request and one reply for all entries, so a fault replaces the whole result
			// collection.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Delete
			(
				parameters
			);
		}

			/// <summary>
			/// Updates the properties of a directory.
			/// </summary>
			/// <remarks>The identifier is specified in the parameter.</remarks>
			/// <param name="parameter">Directory details for update.</param>
			/// <returns>Updated properties of a directory.</returns>
		public DirectoryResponseContainerDTO Update
		(
			UpdateDirectoryDTO parameter
		)
		{
			// The parameter is sent as it stands, with no local check of the identifier.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Update
			(
				parameter
			);
		}

			/// <summary>
			/// Updates the properties of directories (bulk operation).
			/// </summary>
			/// <param name="parameters">Parameters for/with the update of directories.</param>
			/// <returns>Updated properties of directories.</returns>
		public Collection<DirectoryResponseContainerDTO> Update
		(
			Collection<UpdateDirectoryDTO> parameters
		)
		{
			// An empty collection still makes a round trip, since nothing here short-circuits the
			// call.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Update
			(
				parameters
			);
		}

			/// <summary>
			/// Returns the list of details of a directory, indexed by its identifier.
			/// </summary>
			/// <remarks>
			/// The result contains all properties of the directory and all attributes of the directory with their occurrences.
			/// </remarks>
			/// <param name="id">Identifier of a directory.</param>
			/// <returns>Details of a directory.</returns>
		public DirectoryResponseContainerDTO GetDetails
		(
			long id
		)
		{
			// This is the only GetDetails overload taking a value type, so null cannot reach the
			// service through it.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).GetDetails
			(
				id
			);
		}

			/// <summary>
			/// Returns the list of details of a directory, indexed by its identifier.
			/// </summary>
			/// <remarks>
			/// The result contains all properties of the directory and all attributes of the directory with their occurrences.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the retrieval of directory details.</param>
			/// <returns>Details of a directory.</returns>
		public DirectoryResponseContainerDTO GetDetails
		(
			GetDirectoryDetailsDTO parameter
		)
		{
			// For options beyond the identifier. The parameter is sent without any local check.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).GetDetails
			(
				parameter
			);
		}

			/// <summary>
			/// Returns the lists of details of directories, indexed by their identifiers (bulk operation).
			/// </summary>
			/// <remarks>
			/// The result contains all properties of the directories and all attributes of the directories with their occurrences.
			/// </remarks>
			/// <param name="parameters">Parameters for/with the retrieval of details.</param>
			/// <returns>Details of directories.</returns>
		public Collection<DirectoryResponseContainerDTO> GetDetails
		(
			Collection<GetDirectoryDetailsDTO> parameters
		)
		{
			// Each entry of the reply is a full response container, in the same form as the
			// single-item overloads return.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).GetDetails
			(
				parameters
			);
		}

			/// <summary>
			/// Returns the list of sub directories and sub documents of a directory, indexed by the parent directory identifier.
			/// </summary>
			/// <remarks>
			/// Use Recursive = false to get the level directly under the specified directory.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the retrieval of Sub-item details.</param>
			/// <returns>Details of sub objects of a directory.</returns>
		public Collection<ItemResponseContainerDTO> GetSubObjects
		(
			GetSubObjectsDTO parameter
		)
		{
			// Called on the contract channel without the cast, so this member comes from the
			// contract interface, not the DTO.Impl one.
			return this.Channel.GetSubObjects
			(
				parameter
			);
		}

			/// <summary>
			/// Moves a directory into another directory (and optionally renames it).
			/// </summary>
			/// <remarks>
			/// The identifier of the source directory, the identifier of the target directory,
			/// and optionally the new name of the moved directory are specified in the parameter.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the moving of a directory.</param>
			/// <returns>Directory details of the directory that was moved.</returns>
		public DirectoryResponseContainerDTO Move
		(
			MoveDirectoryDTO parameter
		)
		{
			// After a communication error the channel is faulted, and every later call on this
			// client throws until a new client is created.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Move
			(
				parameter
			);
		}

			/// <summary>
			/// Moves directories into other directories (and optionally renames them) (bulk operation).
			/// </summary>
			/// <remarks>
			/// The identifiers of the source directories, the identifiers of the target directories,
			/// and optionally the new names of the moved directories are specified in the parameters.
			/// </remarks>
			/// <param name="parameters">Parameters for/with the moving of directories.</param>
			/// <returns>Directory details of the directories that were moved.</returns>
		public Collection<DirectoryResponseContainerDTO> Move
		(
			Collection<MoveDirectoryDTO> parameters
		)
		{
			// Bulk move in one round trip, bounded by a single SendTimeout for all entries.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Move
			(
				parameters
			);
		}

			/// <summary>
			/// Copies a directory into another directory (and optionally renames it).
			/// </summary>
			/// <remarks>
			/// The identifier of the source directory, the identifier of the target directory,
			/// and optionally the new name of the copied directory are specified in the parameter.
			/// </remarks>
			/// <param name="parameter">Parameter for/with the copying of a directory.</param>
			/// <returns>Directory details of the directory that was copied.</returns>
		public DirectoryResponseContainerDTO Copy
		(
			CopyDirectoryDTO parameter
		)
		{
			// Uses the channel ClientBase created on first access, shared by all operations of
			// this client.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Copy
			(
				parameter
			);
		}

			/// <summary>
			/// Copies directories into another directories (and optionally renames them) (bulk operation).
			/// </summary>
			/// <remarks>
			/// The identifiers of the source directories, the identifiers of the target directories,
			/// and optionally the new names of the copied directories are specified in the parameters.
			/// </remarks>
			/// <param name="parameters">Parameters for/with the copying of a directory.</param>
			/// <returns>Directory details of the directories that were copied.</returns>
		public Collection<DirectoryResponseContainerDTO> Copy
		(
			Collection<CopyDirectoryDTO> parameters
		)
		{
			// A larger collection lengthens the one call rather than splitting it into several.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Copy
			(
				parameters
			);
		}

			/// <summary>
			/// Returns the rights of a specific directory.
			/// </summary>
			/// <remarks>The result contains flags that represent the rights.</remarks>
			/// <param name="parameter">Parameter for/with the retrieval of the rights.</param>
			/// <returns>The directory rights of the directory.</returns>
		public DirectoryRightsResponseContainerDTO GetDirectoryRights
		(
			GetDirectoryRightsDTO parameter
		)
		{
			// The rights arrive as flags in the reply. Nothing on the client side interprets them.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).GetDirectoryRights
			(
				parameter
			);
		}

			/// <summary>
			/// Updates the directory rights.
			/// </summary>
			/// <remarks>The identifier of the directory is specified in the parameter.</remarks>
			/// <param name="parameter">Parameter for/with the update of the directory rights.</param>
			/// <returns>Directory rights of the directory that was updated.</returns>
		public DirectoryRightsResponseContainerDTO UpdateDirectoryRights
		(
			UpdateDirectoryRightsDTO parameter
		)
		{
			// Single-message update. On a fault, the exception is the only result the caller
			// receives.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).UpdateDirectoryRights
			(
				parameter
			);
		}

		/// <summary>
		/// Downloads multiple directories.
		/// </summary>
		/// <param name="parameters">Directory parameter.</param>
		/// <returns>DownloadDirectoriesResponse.</returns>
		public ZipResponseContainerDTO DownloadBulk
		(
			DownloadDirectoriesDTO parameters
		)
		{
			// The zipped directories come back in one reply, so their combined size is capped by
			// the binding's MaxReceivedMessageSize.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).DownloadBulk
			(
				parameters
			);
		}

		/// <summary>
		/// Downloads a directory.
		/// </summary>
		/// <param name="parameter">Directory parameter.</param>
		/// <returns>DownloadDirectoryResponse.</returns>
		public DownloadDirectoryResponseContainerDTO Download
		(
			DownloadDirectoryDTO parameter
		)
		{
			// The directory content arrives in a single reply, subject to the same size limit as
			// DownloadBulk.
			return ( ( IDirectoriesControllerDTO ) this.Channel ).Download
			(
				parameter
			);
		}

	}

	/// <summary>
	/// Has no members. The namespace keeps the repeated name distinct.
	/// </summary>
	internal class NamespaceDoc
	{
	}

}
