/*
 * Adapts the binary service controller for DTO callers. Each public method maps its DTO argument
 * to a service parameter interface, calls the matching IBinaryController method, and maps the
 * service result back to a response DTO. Both collaborators come in through the constructor, and
 * the mapping manager's mapper does every conversion in both directions.
 */
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Documents.DTO;
using Prinemex.WebService.Mapping;
using Prinemex.WebService.Response;
using System.Collections.ObjectModel;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Binary.DTO.Impl
{
    public class BinaryControllerDTO : IBinaryControllerDTO
    {
        private readonly IBinaryController _binaryController;

        private readonly IMappingManager _mappingManager;

        public BinaryControllerDTO(
            IBinaryController binaryController,
            IMappingManager mappingManager)
        {
            _binaryController = binaryController;
            _mappingManager = mappingManager;
        }

        public DownloadDocumentResponseContainerDTO Download(DownloadDocumentDTO parameter)
        {
            var serviceParameter = _mappingManager.Mapper.Map<IDownloadParameter>(parameter);

            var result = _binaryController.Download(serviceParameter);

            return _mappingManager.Mapper.Map<DownloadDocumentResponseContainerDTO>(result);
        }

        public UploadDocumentResponseContainerDTO Upload(UploadDocumentDTO parameter)
        {
            var serviceParameter = _mappingManager.Mapper.Map<IUploadParameter>(parameter);

            var result = _binaryController.Upload(serviceParameter);

            return _mappingManager.Mapper.Map<UploadDocumentResponseContainerDTO>(result);
        }

        public DocumentResponseContainerDTO GetBinarySize(DocumentItemContainerDTO parameter)
        {
            var serviceParameter = _mappingManager.Mapper.Map<IItemParameter>(parameter);

            // Only the Item of the mapped container reaches the service, and the single-item
            // MapResult overload turns the service response into a DocumentResponseContainerDTO.
            return MapResult(_binaryController.GetBinarySize(serviceParameter.Item));
        }

        private DocumentResponseContainerDTO MapResult(IItemResponseContainer serviceResult)
        {
            return _mappingManager.Mapper.Map<DocumentResponseContainerDTO>(serviceResult);
        }

        /// <summary>
        /// Maps a whole collection of service responses to DTOs in one mapper call and keeps the
        /// Collection type.
        /// </summary>
        private Collection<DocumentResponseContainerDTO> MapResult(Collection<IItemResponseContainer> serviceResult)
        {
            return _mappingManager.Mapper.Map<Collection<DocumentResponseContainerDTO>>(serviceResult);
        }
    }
}
