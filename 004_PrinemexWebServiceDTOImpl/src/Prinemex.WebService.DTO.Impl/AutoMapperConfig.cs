/*
 * Registers AutoMapper type maps that translate between the web-facing DTO classes and the
 * service-layer interfaces, in both directions, grouped by feature area (errors, authentication,
 * members, attributes, object types, index masks, choice lists, binaries, documents, directories,
 * search, system details, rights). ConfigureMappings must be run against the configuration
 * expression before the mapper configuration is built, because maps cannot be added afterwards.
 * Inbound maps, from DTO to interface, validate against source members and build their destination
 * through the configured service constructor; many then stamp an Entity kind onto the produced
 * identities with the two helpers at the end. Outbound maps for interfaces that come in numbered
 * variants ignore the richer members during member mapping and fill them afterwards by testing the
 * runtime type of the source.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using AutoMapper;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.DTO;
using Prinemex.WebService.Authentication.DTO.Impl;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Binary;
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.ChoiceLists;
using Prinemex.WebService.ChoiceLists.DTO;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.DTO.Authentication.JwtAuthentication;
using Prinemex.WebService.DTO.Impl.Authentication.JwtAuthentication;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Documents.DTO;
using Prinemex.WebService.Documents.HtmlPreview;
using Prinemex.WebService.Documents.HtmlPreview.DTO;
using Prinemex.WebService.Documents.Lifecycle;
using Prinemex.WebService.Documents.Lifecycle.DTO;
using Prinemex.WebService.Documents.Thumbnail;
using Prinemex.WebService.Documents.Thumbnail.DTO;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.DTO;
using Prinemex.WebService.Indexing;
using Prinemex.WebService.Indexing.DTO;
using Prinemex.WebService.Members;
using Prinemex.WebService.Members.DTO;
using Prinemex.WebService.Members.Impl;
using Prinemex.WebService.ObjectTypes;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.ObjectTypes.IndexMask;
using Prinemex.WebService.ObjectTypes.IndexMask.DTO;
using Prinemex.WebService.Rights;
using Prinemex.WebService.Rights.DTO;
using Prinemex.WebService.Rights.Impl;
using Prinemex.WebService.Search;
using Prinemex.WebService.Search.DTO;
using Prinemex.WebService.Search.DTO.Impl;
using Prinemex.WebService.Search.Impl;
using Prinemex.WebService.Response;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.Response.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Directories;
using Prinemex.WebService.Directories.DTO;
using Prinemex.WebService.SystemDetails;
using Prinemex.WebService.SystemDetails.DTO;
using Unity;
using Prinemex.WebService.I18N;
using Prinemex.WebService.I18N.DTO;
using Prinemex.WebService.ObjectTypes.DTO.Impl;

namespace Prinemex.WebService.DTO.Impl
{
    /// <summary>
    /// Stateless static class, so ConfigureMappings can be passed straight to the mapper
    /// configuration callback, and the two entity helpers can be reused by other mapping code.
    /// </summary>
    public static class AutoMapperConfig
    {
        /// <summary>
        /// Adds every map to the given expression in a single pass; calling it twice on the same
        /// expression would register each map again, so it should be invoked once per
        /// configuration.
        /// </summary>
        public static void ConfigureMappings(
            IMapperConfigurationExpression mapperConfig)
        {
            // A null expression is not an error here: the method returns without registering
            // anything, so the resulting mapper would have no maps and any later Map call would
            // fail for lack of a map.
            if (mapperConfig == null)
            {
                return;
            }

            #region Errors

            // Item is left unset on the DTO when the source is a plain error; the
            // IItemResponseContainer map further down is the one that supplies Item.
            mapperConfig.CreateMap<IError, ErrorResponseDTO>()
                .ForMember(dest => dest.Item, opt => opt.Ignore());

            // MemberList.Source means configuration validation checks that every DTO member lands
            // somewhere on the destination; Item has no counterpart on IError, so it is excluded
            // from that check rather than failing validation.
            mapperConfig.CreateMap<ErrorResponseDTO, IError>(MemberList.Source)
                .ForSourceMember(src => src.Item, opt => opt.DoNotValidate());

            #endregion

            // ConstructUsingServiceLocator hands creation of the destination to the service
            // constructor registered on the mapper configuration, so a concrete implementation of
            // the interface is resolved there instead of being built by AutoMapper; every other
            // inbound map in this method uses the same pattern.
            mapperConfig
                .CreateMap<IdLocationNameIdentityDTO, IWSObjectIdentity>(MemberList.Source)
                .ConstructUsingServiceLocator();
            mapperConfig
               .CreateMap<IdLocationNameEntityIdentityDTO, IWSObjectIdentity>(MemberList.Source)
               .ConstructUsingServiceLocator();            

            // Outbound identity maps: the same IWSObjectIdentity can be projected onto several DTO
            // shapes, and the DTO type requested at the call site decides which of these maps is
            // applied.
            mapperConfig
                .CreateMap<IWSObjectIdentity, IdLocationNameIdentityDTO>();

            mapperConfig
                .CreateMap<IWSObjectIdentity, IdLocationNameIdentityResponseDTO>();

            mapperConfig
               .CreateMap<IWSObjectIdentity, IdLocationNameEntityIdentityDTO>();

            mapperConfig
               .CreateMap<IWSObjectIdentity, IdLocationNameEntityIdentityResponseDTO>();

            // Lets a full IWSObject be returned wherever only its identity-with-entity shape is
            // expected, copying only the members that DTO declares.
            mapperConfig
               .CreateMap<IWSObject, IdLocationNameEntityIdentityDTO>();
            

            // Further inbound identity shapes; each yields an IWSObjectIdentity populated only
            // with the members the DTO carries, the rest keeping whatever the constructed instance
            // starts with.
            mapperConfig
             .CreateMap<IdNameIdentityDTO, IWSObjectIdentity>(MemberList.Source)
             .ConstructUsingServiceLocator();

            mapperConfig
               .CreateMap<LocationNameIdentityDTO, IWSObjectIdentity>(MemberList.Source)
               .ConstructUsingServiceLocator();

            mapperConfig
               .CreateMap<NameIdentityDTO, IWSObjectIdentity>(MemberList.Source)
               .ConstructUsingServiceLocator();

            // Generic name/value request pairs become service-layer parameters with the same
            // construction rule as the identities above.
            mapperConfig
                .CreateMap<NameValuePairDTO, INameValueParameter>(MemberList.Source)
                .ConstructUsingServiceLocator();

            mapperConfig
                .CreateMap<ItemContainerDTO, IItemParameter>(MemberList.Source)
                .ConstructUsingServiceLocator();

            // Response containers go out as DTOs; member names must line up, because these maps
            // have no overrides.
            mapperConfig
                .CreateMap<IResponseContainer, ResponseContainerDTO>();

            mapperConfig
                .CreateMap<IItemResponseContainer,
                    ItemResponseContainerDTO>();

            // Include makes a map requested from IResponseContainer check the runtime source: when
            // it is an IItemResponseContainer the more specific map below is used, so Item is not
            // lost when the declared type is the base interface.
            mapperConfig
                .CreateMap<IResponseContainer, ItemResponseContainerDTO>()
                .Include<IItemResponseContainer, ItemResponseContainerDTO>();

            // Converts an error DTO into an item container whose nested Error object is filled by
            // hand. ErrorCode and Message are flat on the DTO but live under Error on the
            // destination, so they are excluded from source validation and copied in the AfterMap
            // instead.
            mapperConfig
                .CreateMap<ErrorResponseDTO, IItemResponseContainer>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForSourceMember(
                    src => src.ErrorCode,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.Message,
                    opt => opt.DoNotValidate())
                .AfterMap(
                    (src, dest) =>
                    {
                        // The constructed container may come without an Error instance; one is
                        // created here so the three assignments below always have a target.
                        if (dest.Error == null)
                        {
                            dest.Error = new Prinemex.WebService.Errors.Impl.Error();
                        }
                        dest.Error.Message = src.Message;
                        dest.Error.ErrorCode = src.ErrorCode;
                        // Every error arriving through this map is tagged as a custom error,
                        // whatever code the DTO holds.
                        dest.Error.Type = ErrorType.CustomError;

                        // Item is rebuilt by hand as a WSObject; the DTO's Entity value is cast to
                        // the service Entity enum, so the numeric value carries across unchanged.
                        // A null Item leaves the destination's Item as it was after member
                        // mapping.
                        if (src.Item != null)
                        {
                            dest.Item = (IWSObject)new Prinemex.WebService.Objects.Impl.WSObject
                                            {
                                                Entity = (Entity)src.Item.Entity,
                                                Id = src.Item.Id,
                                                Location = src.Item.Location,
                                                Name = src.Item.Name,
                                            };
                        }
                    });
            // Reverse flattening of a container into an error DTO. A missing Error gives an empty
            // message and error code 0, so a successful container maps to an "empty" error rather
            // than throwing.
            mapperConfig
              .CreateMap<IItemResponseContainer, ErrorResponseDTO>()
              .ForMember(
                  dest => dest.Message,
                  opt => opt.MapFrom(
                      src => src.Error != null ? src.Error.Message : String.Empty))
              .ForMember(
                  dest => dest.ErrorCode,
                  opt => opt.MapFrom(
                      src => src.Error != null ? src.Error.ErrorCode : 0))
              .ForMember(
                  dest => dest.Item,
                  opt => opt.MapFrom(
                      src => src.Item));


            // Identity for an item that does not exist yet; built through the service constructor
            // like the other identities.
            mapperConfig
                .CreateMap<NewItemIdentityDTO, IWSObjectIdentity>(MemberList.Source)
                .ConstructUsingServiceLocator();

            // Plain item response: all matching members are copied by name.
            mapperConfig
                .CreateMap<IWSObject, ItemResponseDTO>();

            // Indexing details are exposed directly as a response DTO; the document and directory
            // containers below copy only one flag of it by hand.
            mapperConfig
                 .CreateMap<IIndexingDetails, IndexingDetailsResponseDTO>();

            #region Authentication

            // Authentication area: outbound user and token containers map member by member, while
            // inbound user and token identities are constructed through the service constructor.
            mapperConfig
                .CreateMap<IUserDetailsResponseContainer, UserDetailsResponseContainerDTO>();

            mapperConfig
                .CreateMap<UserIdentityDTO, IUserIdentity>(MemberList.Source)
                .ConstructUsingServiceLocator();

            mapperConfig
               .CreateMap<IJwtResponseContainer, JwtResponseContainerDTO>();

            mapperConfig
                .CreateMap<IJwtValidationResponseContainer, JwtValidationResponseContainerDTO>();

            mapperConfig
                .CreateMap<TokenRequestIdentityDTO, ITokenRequestIdentity>(MemberList.Source)
                .ConstructUsingServiceLocator();

            #endregion

            #region Members

            // Both the concrete Member class and the IMember interface get a map, so a member can
            // be returned whether it is held by its class or by its interface.
            mapperConfig
                .CreateMap<Member, MemberResponseDTO>();

            mapperConfig
                .CreateMap<IMember, MemberResponseDTO>();

            // Inbound member requests become IMember instances; every request field has to find a
            // destination member or validation fails.
            mapperConfig
                .CreateMap<MemberRequestDTO, IMember>(MemberList.Source)
                .ConstructUsingServiceLocator();

            // The groups container is mapped from its concrete class, so only that runtime type
            // matches this map.
            mapperConfig
                .CreateMap<GroupsResponseContainer, GroupsResponseContainerDTO>();
            #endregion

            #region Attributes

            // Vector and type-specific attribute details are mapped in both directions as
            // standalone objects; the attribute and index maps below build these DTOs by hand
            // instead of calling these maps.
            mapperConfig
                .CreateMap<IVectorDetails, VectorDetailsDTO>();
            mapperConfig
                .CreateMap<VectorDetailsDTO, IVectorDetails>(MemberList.Source)
                .ConstructUsingServiceLocator();

            mapperConfig
                 .CreateMap<ITypeSpecificDetails, TypeSpecificDetailsDTO>();
            mapperConfig
                .CreateMap<TypeSpecificDetailsDTO, ITypeSpecificDetails>(MemberList.Source)
                .ConstructUsingServiceLocator();



            // Inbound attribute definitions; all AttributeDTO members must be consumed by
            // IWSAttribute.
            mapperConfig
                .CreateMap<AttributeDTO, IWSAttribute>(MemberList.Source)
                .ConstructUsingServiceLocator();
            



            // The richest attribute variant maps with no overrides, so each member of
            // AttributeResponseDTO is expected to exist on IWSAttribute4.
            mapperConfig
               .CreateMap<IWSAttribute4, AttributeResponseDTO>();

            // For the third variant only Column has no source and is ignored; every other DTO
            // member is taken from IWSAttribute3.
            mapperConfig
              .CreateMap<IWSAttribute3, AttributeResponseDTO>()
              .ForMember(
                  dest => dest.Column,
                  opt => opt.Ignore()
              );

            // The second variant covers fewer members, so the size, digit, modifiability, detail
            // and column fields are ignored and keep their DTO defaults when this map is chosen.
            mapperConfig
                .CreateMap<IWSAttribute2, AttributeResponseDTO>()
                .ForMember(
                    dest => dest.VectorDetails,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.TypeSpecificDetails,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.MaxSize,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.AlwaysModifiable,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.PreDigits,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.Column,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.PostDigits,
                    opt => opt.Ignore());

            // Base map used when the declared source is IWSAttribute. All variant-specific members
            // are ignored during member mapping and set in the AfterMap by probing the runtime
            // object, so a richer implementation passed as the base type still yields a full DTO.
            mapperConfig
                .CreateMap<IWSAttribute, AttributeResponseDTO>()
                .ForMember(
                    dest => dest.UnderlyingType,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.VectorDetails,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.TypeSpecificDetails,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.MaxSize,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.AlwaysModifiable,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.PreDigits,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.Column,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.PostDigits,
                    opt => opt.Ignore())
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            // Each probe is independent: an object implementing IWSAttribute3 but
                            // not IWSAttribute2 gets MaxSize and the digits but no UnderlyingType,
                            // and a null from the "as" cast simply skips that block.
                            var iWSAttribute2 = src as IWSAttribute2;
                            if (iWSAttribute2 != null)
                            {
                                dest.UnderlyingType =
                                    iWSAttribute2.UnderlyingType;
                            }
                            var iWSAttribute3 = src as IWSAttribute3;
                            if (iWSAttribute3 != null)
                            {
                                dest.MaxSize = iWSAttribute3.MaxSize;
                                dest.AlwaysModifiable =
                                    iWSAttribute3.AlwaysModifiable;
                                dest.PreDigits = iWSAttribute3.PreDigits;
                                dest.PostDigits = iWSAttribute3.PostDigits;
                                // The detail DTOs are created by hand with their single field; a
                                // null detail on the source leaves the DTO property unset rather
                                // than creating an empty object.
                                if (iWSAttribute3.VectorDetails != null)
                                {
                                    dest.VectorDetails =
                                        new VectorDetailsDTO()
                                        {
                                            EntriesLimit =
                                                iWSAttribute3.VectorDetails
                                                .EntriesLimit
                                        };
                                }
                                if (iWSAttribute3.TypeSpecificDetails != null)
                                {
                                    dest.TypeSpecificDetails
                                        = new TypeSpecificDetailsDTO()
                                        {
                                            OnceEditable =
                                                iWSAttribute3.TypeSpecificDetails
                                                .OnceEditable

                                        };
                                }
                            }
                            // Column comes only from IWSAttribute4; objects that implement only
                            // lower variants leave Column at its default.
                            var iWSAttribute4 = src as IWSAttribute4;
                            if (iWSAttribute4 != null)
                            {
                                dest.Column = iWSAttribute4.Column;
                            }
                        }));
            // Inbound attribute flag values become a generic object parameter built by the service
            // constructor.
            mapperConfig.CreateMap<AttributeFlagsValuesDTO, IWSObjectParameter>(MemberList.Source)
                .ConstructUsingServiceLocator();
            // flags by value: Mono's Enum.ToString names the zero alias too ("LONGNAME_ONLY, System"), which breaks mapping by name
            mapperConfig.CreateMap<AttributeFlagsDTO, WSAttributeFlags>().ConvertUsing(src => (WSAttributeFlags)src);

            // Attributes are lifted from the nested Item of the container into the top level of
            // the response DTO.
            mapperConfig
                .CreateMap<IItemResponseContainer, GetAttributesResponseContainerDTO>()
                .ForMember(
                    dest => dest.Attributes,
                    opt => opt.MapFrom(src => src.Item.Attributes));

            #endregion
            #region ObjectTypes

            // Object type identities are stamped with Entity.ObjectType after member mapping, so
            // the entity kind does not depend on what the DTO sends and overrides any value mapped
            // from it.
            mapperConfig
             .CreateMap<ObjectTypeIdentityDTO, IWSObjectIdentity>(MemberList.Source)
             .ConstructUsingServiceLocator()
             .AfterMap(
                 (
                     (src, dest) =>
                     {
                         TrySetItemEntity(dest, Entity.ObjectType);
                     }));

            // The first detail-parameter interface has no place for RightsFlags, so that DTO
            // member is excluded from validation; the second variant below consumes it, and both
            // force the item's entity to ObjectType.
            mapperConfig
                .CreateMap<GetObjectTypeDTO, IDetailObjectTypeParameter>(MemberList.Source)
                .ForSourceMember(src => src.RightsFlags, opt => opt.DoNotValidate())
                .ConstructUsingServiceLocator().AfterMap(
                    (src, dest) =>
                    {
                        TrySetItemEntity(dest.Item, Entity.ObjectType);
                    });

            mapperConfig
               .CreateMap<GetObjectTypeDTO, IDetailObjectTypeParameter2>(MemberList.Source)
               .ConstructUsingServiceLocator()
               .AfterMap(
                   (
                       (src, dest) =>
                       {
                           TrySetItemEntity(dest.Item, Entity.ObjectType);
                       }));

            // Outbound object type identities, with and without the full identity fields and with
            // localized names for the I18N source.
            mapperConfig
                .CreateMap<IWSObjectIdentity, ObjectTypeIdentityDTO>();

            mapperConfig
                .CreateMap<IWSObjectIdentity, ObjectTypeFullIdentityDTO>();

            mapperConfig
              .CreateMap<IWSObjectIdentityI18N, ObjectTypeFullIdentityI18NDTO>();

            // The concrete ObjectType class maps directly; the I18N interface map below ignores
            // Rights and Flags because that source does not supply them.
            mapperConfig
                .CreateMap<Prinemex.WebService.ObjectTypes.Impl.ObjectType, ObjectTypeResponseDTO>();

            mapperConfig
              .CreateMap<IWSObjectI18N, ObjectTypeResponseDTO>()
                .ForMember(
                    dest => dest.Rights,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.Flags,
                    opt => opt.Ignore());
            
            // Container conversion is delegated entirely to ObjectTypeResponseContainerMapper, so
            // no member mapping or validation of this pair happens in AutoMapper itself.
            mapperConfig
                .CreateMap<IItemResponseContainerI18N, ObjectTypeResponseContainerDTO>()
                .ConvertUsing<ObjectTypeResponseContainerMapper>();

            mapperConfig
                .CreateMap<Prinemex.WebService.ObjectTypes.Impl.ObjectTypeMemberRights, ObjectTypeMemberRightsResponseDTO>();
            // Rights and flags enums are converted by casting, which keeps the numeric bit
            // pattern; a combined flag value such as 5 stays 5 instead of being looked up by name.
            mapperConfig.CreateMap<ObjectTypeRights, ObjectTypeRightsDTO>().ConvertUsing(src => (ObjectTypeRightsDTO)src);
            mapperConfig.CreateMap<ObjectTypeFlags, ObjectTypeFlagsDTO>().ConvertUsing(src => (ObjectTypeFlagsDTO)src);
            #endregion

            #region ObjectTypes.IndexMask

            // Index mask requests target an object type, so the requested item is stamped with
            // Entity.ObjectType; a null item is skipped by the helper.
            mapperConfig
               .CreateMap<GetIndexMaskDataDTO, IIndexMaskDataParameter>(MemberList.Source)
               .ConstructUsingServiceLocator().AfterMap(
                   (src, dest) =>
                   {
                       TrySetItemEntity(dest.Item, Entity.ObjectType);
                   });

            // Index mask responses and tab pages map member by member in both directions, the
            // inbound side built through the service constructor.
            mapperConfig.CreateMap<IIndexMaskDataResponseContainer, IndexMaskDataResponseContainerDTO>();

            mapperConfig.CreateMap<IIndexMaskTabPage, IndexMaskTabPageDTO>();

            mapperConfig.CreateMap<IndexMaskTabPageDTO, IIndexMaskTabPage>(MemberList.Source)
                .ConstructUsingServiceLocator();

            // Base element map: AutofillBehavior exists only on IIndexMaskElement3, so it is
            // ignored during member mapping and cast by numeric value into the DTO enum when the
            // runtime object implements that variant.
            mapperConfig.CreateMap<IIndexMaskElement, IndexMaskElementDTO>()
                .ForMember(
                    dest => dest.AutofillBehavior,
                    opt => opt.Ignore())
                .AfterMap(
                    (src, dest) =>
                    {
                        var iIndexMaskElement3 = src as IIndexMaskElement3;
                        if (iIndexMaskElement3 != null)
                        {
                            dest.AutofillBehavior =
                                (EAutofillBehaviorsDTO)iIndexMaskElement3.AutofillBehavior;
                        }
                    });

            // Same probe as the base map, for sources declared as the second variant; without
            // IIndexMaskElement3 at runtime AutofillBehavior keeps its DTO default.
            mapperConfig.CreateMap<IIndexMaskElement2, IndexMaskElementDTO>()
                .ForMember(
                    dest => dest.AutofillBehavior,
                    opt => opt.Ignore())
                .AfterMap(
                    (src, dest) =>
                    {
                        var iIndexMaskElement3 = src as IIndexMaskElement3;
                        if (iIndexMaskElement3 != null)
                        {
                            dest.AutofillBehavior =
                                (EAutofillBehaviorsDTO)iIndexMaskElement3.AutofillBehavior;
                        }
                    });

            // Sources declared as the third variant carry AutofillBehavior, so the default member
            // mapping covers it.
            mapperConfig.CreateMap<IIndexMaskElement3, IndexMaskElementDTO>();

            // Inbound elements drop AutofillBehavior, which is why that source member is excluded
            // from validation.
            mapperConfig.CreateMap<IndexMaskElementDTO, IIndexMaskElement>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForSourceMember(
                    src => src.AutofillBehavior,
                    opt => opt.DoNotValidate());

            // Position and size of mask elements are mapped in both directions with the same
            // conventions as the tab pages.
            mapperConfig.CreateMap<IElementPosition, ElementPositionDTO>();
            mapperConfig.CreateMap<ElementPositionDTO, IElementPosition>(MemberList.Source)
                .ConstructUsingServiceLocator();

            mapperConfig.CreateMap<IElementSize, ElementSizeDTO>();
            mapperConfig.CreateMap<ElementSizeDTO, IElementSize>(MemberList.Source)
                .ConstructUsingServiceLocator();

            // Index maps mirror the attribute maps: the third variant maps fully, the second
            // ignores the members it lacks, and the base map fills them at runtime.
            mapperConfig.CreateMap<IIndex3, IndexDTO>();

            mapperConfig.CreateMap<IIndex2, IndexDTO>()
                .ForMember(
                    dest => dest.VectorDetails,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.TypeSpecificDetails,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.MaxSize,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.AlwaysModifiable,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.PreDigits,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.PostDigits,
                    opt => opt.Ignore());

            // When the declared source is IIndex, member mapping skips every variant-only field;
            // the AfterMap below checks for IIndex2 and IIndex3 on the runtime object and copies
            // what each offers.
            mapperConfig.CreateMap<IIndex, IndexDTO>()
                .ForMember(
                    dest => dest.UnderlyingType,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.VectorDetails,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.TypeSpecificDetails,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.MaxSize,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.AlwaysModifiable,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.PreDigits,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.PostDigits,
                    opt => opt.Ignore())
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            var iIndex2 = src as IIndex2;
                            if (iIndex2 != null)
                            {
                                dest.UnderlyingType =
                                    iIndex2.UnderlyingType;
                            }
                            // An IIndex3 source supplies size, modifiability, digits and both
                            // detail objects; details are rebuilt by hand with their single field
                            // and left unset when null.
                            var iIndex3 = src as IIndex3;
                            if (iIndex3 != null)
                            {
                                dest.MaxSize = iIndex3.MaxSize;
                                dest.AlwaysModifiable =
                                    iIndex3.AlwaysModifiable;
                                dest.PreDigits = iIndex3.PreDigits;
                                dest.PostDigits = iIndex3.PostDigits;
                                if (iIndex3.VectorDetails != null)
                                {
                                    dest.VectorDetails =
                                        new VectorDetailsDTO()
                                        {
                                            EntriesLimit =
                                                iIndex3.VectorDetails
                                                .EntriesLimit
                                        };
                                }
                                if (iIndex3.TypeSpecificDetails != null)
                                {
                                    dest.TypeSpecificDetails
                                        = new TypeSpecificDetailsDTO()
                                        {
                                            OnceEditable =
                                                iIndex3.TypeSpecificDetails
                                                .OnceEditable
                                        };
                                }
                            }
                        }));

            // Inbound to the base index interface, which cannot hold display name, underlying type
            // or any of the detail fields, so those DTO members are all excluded from source
            // validation and dropped.
            mapperConfig.CreateMap<IndexDTO, IIndex>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForSourceMember(
                    src => src.DisplayName,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.UnderlyingType,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.VectorDetails,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.TypeSpecificDetails,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.MaxSize,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.AlwaysModifiable,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.PreDigits,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.PostDigits,
                    opt => opt.DoNotValidate());

            // IIndex2 does take UnderlyingType, so only the remaining fields are excluded here.
            mapperConfig.CreateMap<IndexDTO, IIndex2>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForSourceMember(
                    src => src.DisplayName,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.VectorDetails,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.TypeSpecificDetails,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.MaxSize,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.AlwaysModifiable,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.PreDigits,
                    opt => opt.DoNotValidate())
                .ForSourceMember(
                    src => src.PostDigits,
                    opt => opt.DoNotValidate());

            // IIndex3 consumes every DTO member except DisplayName.
            mapperConfig.CreateMap<IndexDTO, IIndex3>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForSourceMember(
                    src => src.DisplayName,
                    opt => opt.DoNotValidate());

            // Style and script trigger objects round-trip between DTO and interface with no
            // overrides.
            mapperConfig.CreateMap<IStyles, StylesDTO>();
            mapperConfig.CreateMap<StylesDTO, IStyles>(MemberList.Source)
                .ConstructUsingServiceLocator();

            mapperConfig.CreateMap<IIndexMaskScriptTrigger, IndexMaskScriptTriggerDTO>();
            mapperConfig.CreateMap<IndexMaskScriptTriggerDTO, IIndexMaskScriptTrigger>(MemberList.Source)
                .ConstructUsingServiceLocator();

            #endregion.IndexMask

            #region ChoiceLists

            // Choice lists map by member name in both directions; the inbound list is constructed
            // through the service constructor.
            mapperConfig.CreateMap<IChoiceListsResponseContainer, ChoiceListsResponseContainerDTO>();

            mapperConfig.CreateMap<IChoiceList, ChoiceListDTO>();
            mapperConfig.CreateMap<ChoiceListDTO, IChoiceList>(MemberList.Source)
                .ConstructUsingServiceLocator();
            #endregion

            #region Binaries

            // Binary transfer responses (zip, download, upload) are outbound only and map member
            // by member.
            mapperConfig.CreateMap<IZipResponseContainer, ZipResponseContainerDTO>();

            mapperConfig.CreateMap<IDownloadDocumentResponseContainer, DownloadDocumentResponseContainerDTO>();
            mapperConfig.CreateMap<IUploadDocumentResponseContainer, UploadDocumentResponseContainerDTO>();
            #endregion
            #region Documents

            // Document requests: the item in the parameter is stamped with Entity.File after
            // mapping, so the service layer sees a file identity whatever the DTO carries.
            mapperConfig.CreateMap<DocumentItemContainerDTO, IItemParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(dest.Item, Entity.File);
                        }));

            // Outbound documents always report the File entity, overwriting the value copied by
            // member mapping; the null check guards the assignment.
            mapperConfig.CreateMap<IWSObject, DocumentResponseDTO>()
                .AfterMap((src, dest) =>
                    {
                        if(dest != null)
                        {
                            dest.Entity = Prinemex.WebService.Common.DTO.BaseEntityDTO.File;
                        }
                    });

            // IndexingDetails is ignored during member mapping, and only IndexEventRequired is
            // copied in the AfterMap, into the IndexingDetails object the DTO already holds, so
            // the DTO must create that object itself. Sources that are not IItemResponseContainer2
            // leave it untouched.
            mapperConfig
              .CreateMap<IItemResponseContainer, DocumentResponseContainerDTO>()
              .ForMember(dest => dest.IndexingDetails, opt => opt.Ignore())
              .AfterMap(
                  (
                      (src, dest) =>
                      {
                          var item = src as IItemResponseContainer2;
                          if (item != null)
                          {
                              if (item.IndexingDetails != null)
                              {
                                  dest.IndexingDetails.IndexEventRequired = item.IndexingDetails.IndexEventRequired;
                              }
                          }
                      }));

            // When the declared source is the second container variant, indexing details are
            // mapped with the default member rules instead.
            mapperConfig.CreateMap<IItemResponseContainer2, DocumentResponseContainerDTO>();


            // A new document body becomes an IWSObject marked as a file.
            mapperConfig.CreateMap<NewDocumentDTO, IWSObject>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity
                                (dest, Entity.File);
                        }));

            // The creation DTO nests attributes and object type under Item; they are lifted to the
            // parameter's top level here, and the item is then stamped as a file.
            mapperConfig
              .CreateMap<CreateDocumentDTO, ICreateDocumentParameter>(MemberList.Source)
              .ConstructUsingServiceLocator()
              .ForMember(
                  dest => dest.Attributes,
                  opt => opt.MapFrom(src => src.Item.Attributes))
              .ForMember(
                  dest => dest.ObjectType,
                  opt => opt.MapFrom(src => src.Item.ObjectType))
              .AfterMap(
                  (
                      (src, dest) =>
                      {
                          TrySetItemEntity(
                              dest.Item,
                              Entity.File);
                      }));

            // Copy, delete, download, details, preview, thumbnail, move and upload requests all
            // follow one pattern: build the parameter through the service constructor, then force
            // the contained item's entity to File.
            mapperConfig.CreateMap<CopyDocumentDTO, ICopyDocumentParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                                TrySetItemEntity(
                                    dest.Item,
                                    Entity.File);
                        }));

            mapperConfig
                .CreateMap<DeleteDocumentDTO, IDeleteDocumentParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                                TrySetItemEntity(
                                    dest.Item,
                                    Entity.File);
                        }));

            // A multi-document download targets a list of items, so every identity in the list is
            // stamped as a file through the collection helper.
            mapperConfig.CreateMap<DownloadDocumentsDTO, ICreateZipParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemsEntity(
                                dest.Items,
                                Entity.File);
                        }));

            mapperConfig
                .CreateMap<DownloadDocumentDTO, IDownloadParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.File);
                        }));

            mapperConfig.CreateMap<GetDocumentDetailsDTO, IDetailDocumentParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.File);
                        }));
            #region HtmlPreview

            // Resolution is a concrete type, so AutoMapper constructs it itself without the
            // service constructor.
            mapperConfig.CreateMap<ResolutionDTO, Resolution>(MemberList.Source);

            // The first preview parameter interface has no SynchronousCreation member, so that DTO
            // field is excluded from validation; the second interface below accepts it.
            mapperConfig.CreateMap<HtmlPreviewDTO, IHtmlPreviewParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForSourceMember(source => source.SynchronousCreation, opt => opt.DoNotValidate())
                .AfterMap(
                    (src, dest) =>
                    {
                        TrySetItemEntity(
                            dest.Item,
                            Entity.File);
                    });

            mapperConfig.CreateMap<HtmlPreviewDTO, IHtmlPreviewParameter2>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (src, dest) =>
                    {
                        TrySetItemEntity(
                            dest.Item,
                            Entity.File);
                    });

            // Preview and thumbnail responses map member by member.
            mapperConfig.CreateMap<IHtmlPreviewResponseContainer, HtmlPreviewResponseContainerDTO>();

            #endregion HTMLPreview

            #region Thumbnail

            mapperConfig.CreateMap<ThumbnailDTO, IThumbnailParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.File);
                        }));

            mapperConfig.CreateMap<IThumbnailResponseContainer, ThumbnailResponseContainerDTO>();
            #endregion Thumbnail
            mapperConfig.CreateMap<MoveDocumentDTO, IMoveDocumentParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.File);
                        }));

            // Existing document bodies are converted to IWSObject. Both AfterMap actions run after
            // member mapping, in the order registered; the second also marks a non-null object
            // type with Entity.ObjectType.
            mapperConfig.CreateMap<ExistingDocumentDTO, IWSObject>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (src, dest) =>
                    {
                        TrySetItemEntity(dest, Entity.File);
                    })
                .ForMember(
                    dest => dest.Attributes,
                    opt => opt.MapFrom(src => src.Attributes))
                .ForMember(
                    dest => dest.ObjectType,
                    opt => opt.MapFrom(src => src.ObjectType))
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(dest, Entity.File);
                            TrySetItemEntity(dest.ObjectType, Entity.ObjectType);
                        }));

            // Update parameters set the item entity through the null-tolerant helper, but reaching
            // ObjectType dereferences Item, hence the explicit null check before the second stamp.
            mapperConfig.CreateMap<UpdateDocumentDTO, IUpdateDocumentParameter2>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (src, dest) =>
                    {
                        TrySetItemEntity(dest.Item, Entity.File);
                        if (dest.Item != null)
                        {
                            TrySetItemEntity(dest.Item.ObjectType, Entity.ObjectType);
                        }
                    });

            // The first update interface has no AllowIntermediateSave member, so it is excluded
            // from validation; the entity stamping matches the second variant.
            mapperConfig.CreateMap<UpdateDocumentDTO, IUpdateDocumentParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForSourceMember(source => source.AllowIntermediateSave, opt => opt.DoNotValidate())
                .AfterMap(
                    (src, dest) =>
                    {
                        TrySetItemEntity(dest.Item, Entity.File);
                        if (dest.Item != null)
                        {
                            TrySetItemEntity(dest.Item.ObjectType, Entity.ObjectType);
                        }
                    });


            mapperConfig.CreateMap<UploadDocumentDTO, IUploadParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
               .AfterMap(
                   (
                       (src, dest) =>
                       {
                           TrySetItemEntity(
                               dest.Item,
                               Entity.File);
                       }));
            // History responses map outbound; history requests and generic item parameters are
            // built through the service constructor.
            mapperConfig.CreateMap<IHistoryResponseContainer, HistoryResponseContainerDTO>();
            mapperConfig.CreateMap<IHistoryItem, HistoryItemResponseDTO>();
            mapperConfig
                .CreateMap<HistoryItemContainerDTO, IHistoryItemParameter>(MemberList.Source)
                .ConstructUsingServiceLocator();
            mapperConfig
                .CreateMap<ItemParameter, IItemParameter>(MemberList.Source)
                .ConstructUsingServiceLocator();

            #region Lifecycle

            // Lifecycle responses and parameters are mapped outbound only.
            mapperConfig.CreateMap<ILifecycleResponseContainer, LifecycleResponseContainerDTO>();
            mapperConfig.CreateMap<ILifecycleParameter, LifecycleParameterDTO>();
            mapperConfig.CreateMap<ILifecycleResponse, LifecycleResponseDTO>();

            #endregion

            #region Rights.DTO.Documents

            // Document rights requests: the item becomes a file identity after mapping.
            mapperConfig.CreateMap<GetDocumentRightsDTO, IGetFileRightsParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(dest.Item, Entity.File);
                            //Entity 1
                        }));

            // The DTO calls them document rights while the service interface calls them file
            // rights, so the member is renamed explicitly.
            mapperConfig.CreateMap<UpdateDocumentRightsDTO, IUpdateFileRightsParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForMember(
                    dest => dest.FileRights,
                    opt => opt.MapFrom(src => src.DocumentRights))
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(dest.Item, Entity.File);
                            //Entity 1
                        }));

            // Reverse rename for rights responses, from FileRights to DocumentRights.
            mapperConfig
                .CreateMap<IFileRightsResponseContainer, DocumentRightsResponseContainerDTO>()
                .ForMember(
                    dest => dest.DocumentRights,
                    opt => opt.MapFrom(
                        src => src.FileRights));

            #endregion

            #region WorkLockDocument

            // Work lock on documents: outbound container, inbound parameter whose item is stamped
            // as a file.
            mapperConfig.CreateMap<IWorkLockDocumentResponseContainer, WorkLockResponseContainerDTO>();

            mapperConfig.CreateMap<WorkLockDTO, IWorkLockDocumentParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(dest.Item, Entity.File);
                        }));

            #endregion

            #endregion

            #region Directories

            // Directory requests repeat the document pattern, stamping Entity.Directory instead of
            // File onto the contained item.
            mapperConfig.CreateMap<IWorkLockDirectoryResponseContainer, WorkLockDirectoryResponseContainerDTO>();
            mapperConfig
               .CreateMap<WorkLockDirectoryDTO, IWorkLockDirectoryParameter>(MemberList.Source)
               .ConstructUsingServiceLocator()
               .AfterMap(
                   (
                       (src, dest) =>
                       {
                           TrySetItemEntity(dest.Item, Entity.Directory);
                       }));

            // Directory items go out member by member; unlike the document response, no entity
            // value is forced.
            mapperConfig
                 .CreateMap<IWSObject, DirectoryResponseDTO>();

            mapperConfig.CreateMap<CopyDirectoryDTO, ICopyDirectoryParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.Directory);
                        }));

            // Directory creation lifts attributes and object type from the nested Item, like
            // document creation.
            mapperConfig.CreateMap<CreateDirectoryDTO, ICreateDirectoryParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForMember(
                    dest => dest.Attributes,
                    opt => opt.MapFrom(src => src.Item.Attributes))
                .ForMember(
                    dest => dest.ObjectType,
                    opt => opt.MapFrom(src => src.Item.ObjectType))
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.Directory);
                        }));

            // Same indexing-details handling as the document container: only IndexEventRequired is
            // copied, into the DTO's existing IndexingDetails object, and only for
            // IItemResponseContainer2 sources.
            mapperConfig
              .CreateMap<IItemResponseContainer, DirectoryResponseContainerDTO>()
              .ForMember(dest => dest.IndexingDetails, opt => opt.Ignore())
              .AfterMap(
                  (
                      (src, dest) =>
                      {
                          var item = src as IItemResponseContainer2;
                          if (item != null)
                          {
                              if (item.IndexingDetails != null)
                              {
                                  dest.IndexingDetails.IndexEventRequired = item.IndexingDetails.IndexEventRequired;
                              }
                          }
                      }));

            mapperConfig.CreateMap<IItemResponseContainer2, DirectoryResponseContainerDTO>();

            // Include routes a base IResponseContainer source to the item container map when the
            // runtime object implements IItemResponseContainer.
            mapperConfig.CreateMap<IResponseContainer, DirectoryResponseContainerDTO>()
                .Include<IItemResponseContainer, DirectoryResponseContainerDTO>();

            mapperConfig
                .CreateMap<DeleteDirectoryDTO, IDeleteDirectoryParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.Directory);
                        }));

            mapperConfig
                .CreateMap<GetDirectoryDetailsDTO, IDetailDirectoryParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.Directory);
                        }));

            mapperConfig
                .CreateMap<MoveDirectoryDTO, IMoveDirectoryParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.Directory);
                        }));

            // Existing directory identities become IWSObject; both AfterMap actions run in order,
            // the second also marking the object type.
            mapperConfig.CreateMap<ExistingDirectoryIdentityDTO, IWSObject>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (src, dest) =>
                    {
                        TrySetItemEntity(dest, Entity.Directory);
                    })
                .ForMember(
                    dest => dest.Attributes,
                    opt => opt.MapFrom(src => src.Attributes))
                .ForMember(
                    dest => dest.ObjectType,
                    opt => opt.MapFrom(src => src.ObjectType))
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(dest, Entity.Directory);
                            TrySetItemEntity(dest.ObjectType, Entity.ObjectType);
                        }));

            // Item may be null after mapping, so it is checked before its ObjectType is stamped.
            mapperConfig
                .CreateMap<UpdateDirectoryDTO, IUpdateDirectoryParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.Directory);
                            if (dest.Item != null)
                            {
                                TrySetItemEntity(dest.Item.ObjectType, Entity.ObjectType);
                            }
                        }));

            // Sub-object listing targets a directory, so the requested item is stamped with
            // Entity.Directory.
            mapperConfig.CreateMap<GetSubObjectsDTO, ISubObjectsParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.Directory);
                        }));

            #region Rights.DTO.Directories

            // Directory rights requests stamp the item as a directory.
            mapperConfig.CreateMap<GetDirectoryRightsDTO, IGetDirectoryRightsParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(dest.Item, Entity.Directory);
                           
                        }));

            // The DTO's inheritable document rights feed the interface's inheritable file rights.
            mapperConfig.CreateMap<UpdateDirectoryRightsDTO, IUpdateDirectoryRightsParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForMember(
                    dest => dest.InheritableFileRights,
                    opt => opt.MapFrom(src => src.InheritableDocumentRights))
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(dest.Item, Entity.Directory);
                          
                        }));

            // Reverse rename for directory rights responses.
            mapperConfig
                .CreateMap<IDirectoryRightsResponseContainer, DirectoryRightsResponseContainerDTO>()
                .ForMember(
                    dest => dest.InheritableDocumentRights,
                    opt => opt.MapFrom(
                        src => src.InheritableFileRights));

            #endregion

            #region Directory download

            // A multi-directory download stamps every identity in the list as a directory.
            mapperConfig.CreateMap<DownloadDirectoriesDTO, ICreateZipParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemsEntity(
                                dest.Items,
                                Entity.Directory);
                        }));

            mapperConfig.CreateMap<IDownloadDirectoryResponseContainer, DownloadDirectoryResponseContainerDTO>();

            // Single-folder download parameter; its item is marked as a directory after mapping.
            mapperConfig.CreateMap<DownloadDirectoryDTO, IDownloadFolderParameter>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            TrySetItemEntity(
                                dest.Item,
                                Entity.Directory);
                        }));

            #endregion

            #endregion

            #region Search

            // Sort conditions name their column AttributeName in the DTO but Index on the
            // interface, so the value is routed explicitly.
            mapperConfig
                .CreateMap<SortConditionDTO, ISortCondition>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForMember(
                    dest => dest.Index,
                    opt => opt.MapFrom(src => src.AttributeName));

            // The second condition interface is built through the service constructor, while the
            // base interface is produced by SearchConditionDTOMapper, which then owns that whole
            // conversion.
            mapperConfig
                .CreateMap<SearchConditionDTO, ISearchCondition2>(MemberList.Source)
                .ConstructUsingServiceLocator();

            mapperConfig
                .CreateMap<SearchConditionDTO, ISearchCondition>(MemberList.Source)
                .ConvertUsing<SearchConditionDTOMapper>();

            mapperConfig
                .CreateMap<GetSearchResultDTO, IResultParameters>(MemberList.Source)
                .ConstructUsingServiceLocator();

            // The base search parameters have no Limit, so it is excluded from validation; the
            // second and third variants consume all DTO members.
            mapperConfig
                .CreateMap<SearchDTO, ISearchParameters>(MemberList.Source)
                .ConstructUsingServiceLocator()
                .ForSourceMember(src => src.Limit, opt => opt.DoNotValidate());

            mapperConfig                
               .CreateMap<SearchDTO, ISearchParameters2>(MemberList.Source)
               .ConstructUsingServiceLocator();

            mapperConfig
                .CreateMap<SearchDTO, ISearchParameters3>(MemberList.Source)
                .ConstructUsingServiceLocator();

            mapperConfig
                .CreateMap<DisposeSearchDTO, IDisposeSearchParameter>(MemberList.Source)
                .ConstructUsingServiceLocator();

            // Search results never fill the DTO's error fields from the result, so HasErrors and
            // Errors are ignored on both maps.
            mapperConfig
                .CreateMap<ISearchResult2, SearchResponseContainerDTO>()
                .ForMember(
                    dest => dest.HasErrors,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.Errors,
                    opt => opt.Ignore());

            // For the base result, HasMoreResults is taken only when the runtime object implements
            // ISearchResult2; otherwise it keeps the DTO default.
            mapperConfig
                .CreateMap<ISearchResult, SearchResponseContainerDTO>()
                .ForMember(
                    dest => dest.HasErrors,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.Errors,
                    opt => opt.Ignore())
                .ForMember(
                    dest => dest.HasMoreResults,
                    opt => opt.Ignore())
                .AfterMap(
                    (
                        (src, dest) =>
                        {
                            var item = src as ISearchResult2;
                            if (item != null)
                            {
                                dest.HasMoreResults = item.HasMoreResults;
                            }
                        }));
            #endregion

            #region SystemDetails
            // System details responses map member by member at the container level.
            mapperConfig
                .CreateMap<ISystemDetailsResponseContainer, SystemDetailsResponseContainerDTO>();

            // DefaultDomain and AuthenticationModes exist only on later variants; they are ignored
            // during member mapping and filled by runtime probes. Authentication modes are cast by
            // numeric value, so a combined value stays combined.
            mapperConfig.CreateMap<ISystemDetails, SystemDetailsDTO>()
                .ForMember(
                    src => src.DefaultDomain,
                    opt => opt.Ignore())
                .ForMember(
                    src => src.AuthenticationModes,
                    opt => opt.Ignore())
                .AfterMap(
                    (src, dest) =>
                    {
                        var item2 = src as ISystemDetails2;
                        if (item2 != null)
                        {
                            dest.DefaultDomain = item2.DefaultDomain;
                        }
                      
                        var item3 = src as ISystemDetails3;
                        if (item3 != null)
                        {
                            dest.AuthenticationModes = (AuthenticationModesDTO)item3.AuthenticationModes;
                        }
                    });
            #endregion

            #region Rights

            // File and directory rights map in both directions: member rights outbound, request
            // DTOs inbound through the service constructor, and the rights values both ways.
            mapperConfig.CreateMap<IFileMemberRights, FileMemberRightsResponseDTO>();
            mapperConfig.CreateMap<FileRights, FileRightsDTO>();

            mapperConfig.CreateMap<FileMemberRightsRequestDTO, IFileMemberRights>(MemberList.Source)
                .ConstructUsingServiceLocator();
            mapperConfig.CreateMap<InheritableFileMemberRightsRequestDTO, IInheritableFileMemberRights>(MemberList.Source)
                .ConstructUsingServiceLocator();
            mapperConfig.CreateMap<FileRightsDTO, FileRights>();
            mapperConfig.CreateMap<IDirectoryMemberRights, DirectoryMemberRightsResponseDTO>();
            mapperConfig.CreateMap<DirectoryRights, DirectoryRightsDTO>();

            mapperConfig.CreateMap<DirectoryMemberRightsRequestDTO, IDirectoryMemberRights>(MemberList.Source)
                .ConstructUsingServiceLocator();
            mapperConfig.CreateMap<InheritableDirectoryMemberRightsRequestDTO, IInheritableDirectoryMemberRights>(MemberList.Source)
                .ConstructUsingServiceLocator();
            mapperConfig.CreateMap<DirectoryRightsDTO, DirectoryRights>();

            #endregion
        }

        #region Helper methods

        /// <summary>
        /// Sets the same entity kind on every identity of a collection; a null or empty collection
        /// is left as it is. Elements must be non-null, because each one is written without a
        /// check.
        /// </summary>
        public static void TrySetItemsEntity(
            Collection<IWSObjectIdentity> items,
            Entity entity)
        {
            if (items == null || items.Count == 0)
            {
                return;
            }

            // Indexed access edits the items in place, so the caller's collection sees the new
            // entity values.
            for (int index = 0; index < items.Count; index++)
            {
                items[index].Entity = entity;
            }
        }

        /// <summary>
        /// Null-tolerant single version: a null item is skipped, so AfterMap actions can pass a
        /// possibly unset dest.Item without checking it first.
        /// </summary>
        public static void TrySetItemEntity(
            IWSObjectIdentity item,
            Entity entity)
        {
            if (item != null)
            {
                item.Entity = entity;
            }
        }

        #endregion
    }
}
