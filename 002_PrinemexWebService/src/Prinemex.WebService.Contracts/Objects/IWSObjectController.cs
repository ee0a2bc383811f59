/*
 * WCF contract for creating, updating and deleting objects, with bulk Create and Update overloads
 * that take and return collections.
 */
using System.Collections.ObjectModel;
using System.ServiceModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Response;
using PRINEMEXLib;

namespace Prinemex.WebService.Objects
{
	[ServiceContract]
	public interface IWSObjectController : IControllerBase
	{
		/// <summary>
		/// Create, Update and Delete are overloaded in C#, so each OperationContract sets a
		/// distinct Name to keep the WCF operation names unique.
		/// </summary>
		[OperationContract(Name = "ObjectCreate")]
		IItemResponseContainer Create(ICreationParameter parameter);

		[OperationContract(Name = "ObjectCreateBulk")]
		Collection<IItemResponseContainer> Create(Collection<ICreationParameter> parameters);


		[OperationContract(Name = "ObjectUpdate")]
		IItemResponseContainer Update(IUpdateParameter parameter);

		[OperationContract(Name = "ObjectUpdateBulk")]
		Collection<IItemResponseContainer> Update(Collection<IUpdateParameter> parameters);


		[OperationContract(Name = "ObjectDelete")]
		IItemResponseContainer Delete(IDeleteParameter parameter);

		/// <summary>
		/// This Delete overload has no OperationContract, so WCF does not expose it as an
		/// operation; it is reachable only through a direct call on the interface.
		/// </summary>
		void Delete(IWMObject7 prinemexObject);
	}
}
