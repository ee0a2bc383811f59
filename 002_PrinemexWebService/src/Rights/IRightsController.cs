/*
 * WCF operations for reading and updating the rights of files and of directories. Each Get returns
 * its matching rights container. Each Update takes, on top of its IItemParameter members, the same
 * collections that its Get container holds, and returns an IItemResponseContainer.
 */
using System.ServiceModel;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Rights
{
    public interface IRightsController
    {
        [OperationContract(Name = "GetFileRights")]
        IFileRightsResponseContainer GetFileRights(IGetFileRightsParameter parameter);

        [OperationContract(Name = "UpdateFileRights")]
        IItemResponseContainer UpdateFileRights(IUpdateFileRightsParameter parameter);

        [OperationContract(Name = "GetDirectoryRights")]
        IDirectoryRightsResponseContainer GetDirectoryRights(IGetDirectoryRightsParameter parameter);

        [OperationContract(Name = "UpdateDirectoryRights")]
        IItemResponseContainer UpdateDirectoryRights(IUpdateDirectoryRightsParameter parameter);
    }
}
