/*
 * Service contract with one WCF operation, GetIndexingDetails, which turns an object identity into
 * its indexing details.
 */
using System.ServiceModel;
using Prinemex.WebService.Common;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Indexing
{
	[ServiceContract]
	public interface IIndexingController : IControllerBase
	{
		[OperationContract(Name = "GetIndexingDetails")]
		IIndexingDetails GetIndexingDetails(IWSObjectIdentity parameter);
	}
}
