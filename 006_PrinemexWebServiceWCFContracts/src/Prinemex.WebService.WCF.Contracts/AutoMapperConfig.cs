/*
 * Registers AutoMapper maps between this assembly's WCF message contracts and the service-layer
 * DTOs. Request contracts map into the Prinemex.WebService.Binary types, the binary response DTOs
 * map back into WCF responses, and WCF response containers map into service response interfaces.
 * ConfigureMappings must run on the configuration expression before the mapper is built.
 * TrySetItemEntity runs from an after-map hook and stamps the mapped item with its entity kind.
 */
using AutoMapper;
using System;
using System.Linq.Expressions;
using Prinemex.WebService.WCF.Contracts.Binary;
using Prinemex.WebService.WCF.Contracts.Documents;
using Prinemex.WebService.WCF.Contracts.Response;
using ObjectsEntity = Prinemex.WebService.Objects.Entity;

namespace Prinemex.WebService.WCF.Contracts
{
    public static class AutoMapperConfig
    {
        public static void ConfigureMappings(IMapperConfigurationExpression mapperConfig)
        {
            // A null configuration adds no maps and raises no error.
            if (mapperConfig == null) return;

            // MemberList.Source makes configuration validation require every source member to be
            // mapped. The destination is an interface, so its instance comes from the mapper's
            // service locator. HasErrors and Errors are not copied.
            mapperConfig.CreateMap<ResponseContainerDTO, Prinemex.WebService.Response.IResponseContainer>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForMember(dest => dest.HasErrors, opt => opt.Ignore())
                .ForMember(dest => dest.Errors, opt => opt.Ignore());

            mapperConfig.CreateMap<DownloadDocumentDTO, Prinemex.WebService.Binary.DTO.DownloadDocumentDTO>(MemberList.Source);

            // HasErrors is not mapped, so it stays at its default false on the WCF response.
            mapperConfig.CreateMap<Prinemex.WebService.Binary.DTO.DownloadDocumentResponseContainerDTO, DownloadDocumentResponseContainerDTO>(MemberList.Source)
                .ForMember(dest => dest.HasErrors, opt => opt.Ignore());

            mapperConfig.CreateMap<UploadDocumentDTO, Prinemex.WebService.Binary.DTO.UploadDocumentDTO>(MemberList.Source);

            mapperConfig.CreateMap<Prinemex.WebService.Binary.DTO.UploadDocumentResponseContainerDTO, UploadDocumentResponseContainerDTO>(MemberList.Source)
                .ForMember(dest => dest.HasErrors, opt => opt.Ignore());

            // After mapping, this hook marks the container's item, if there is one, as a Document
            // entity. The source argument is not used.
            Action<DocumentResponseContainerDTO, Prinemex.WebService.Response.IItemResponseContainer> setItemEntity = (src, dest) => TrySetItemEntity(dest.Item, ObjectsEntity.Document);
            mapperConfig.CreateMap<DocumentResponseContainerDTO, Prinemex.WebService.Response.IItemResponseContainer>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(setItemEntity)
                .ForMember(dest => dest.HasErrors, opt => opt.Ignore());
        }

        /// <summary>
        /// The entity kind is set only when an item exists, so a container without an item maps
        /// without a null dereference.
        /// </summary>
        public static void TrySetItemEntity(Objects.IWSObjectIdentity item, ObjectsEntity entity)
        {
            if (item != null)
            {
                item.Entity = entity;
            }
        }
    }
}
