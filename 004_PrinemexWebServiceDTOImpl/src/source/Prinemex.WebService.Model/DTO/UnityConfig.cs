/*
 * Registers this assembly's validators and the DTO controller implementations with a Unity
 * container so they can be resolved by their interfaces.
 */
using FluentValidation;
using Unity;
using Prinemex.WebService.Attributes.DTO.Impl;
using Prinemex.WebService.Binary.DTO.Impl;
using Prinemex.WebService.ChoiceLists.DTO;
using Prinemex.WebService.ChoiceLists.DTO.Impl;
using Prinemex.WebService.Directories.DTO.Impl;
using Prinemex.WebService.Documents.DTO.Impl;
using Prinemex.WebService.Members.DTO.Impl;
using Prinemex.WebService.ObjectTypes.DTO.Impl;
using Prinemex.WebService.Search.DTO.Impl;
using Prinemex.WebService.SystemDetails.DTO.Impl;
using Prinemex.WebService.Authentication.DTO.Impl;

namespace Prinemex.WebService.DTO.Impl
{
    public static class UnityConfig
    {
        public static void RegisterServices(IUnityContainer container)
        {
            // The scanner pairs each validator class found in this assembly with its IValidator<T>
            // interface, so constructors such as ItemContainerDTOValidator's can receive
            // IValidator<IdLocationNameIdentityDTO> by injection. The order of registration does
            // not matter, because Unity builds dependencies only when resolving.
            foreach (var scanResult in AssemblyScanner.FindValidatorsInAssembly(typeof(UnityConfig).Assembly))
            {
                container.RegisterType(scanResult.InterfaceType, scanResult.ValidatorType);
            }

            // controller
            container.RegisterType<IAttributesControllerDTO, AttributesControllerDTO>();
            // In Unity, RegisterType without a lifetime manager is transient, so each resolve
            // builds a new controller with its service controller and IMappingManager injected.
            container.RegisterType<IBinaryControllerDTO, BinaryControllerDTO>();
            container.RegisterType<IDocumentsControllerDTO, DocumentsControllerDTO>();
            container.RegisterType<IDirectoriesControllerDTO, DirectoriesControllerDTO>();
            // Each directory interface maps to its own class.
            container.RegisterType<IDirectoriesControllerDTO2, DirectoriesControllerDTO2>();
            container.RegisterType<IDirectoriesControllerDTO3, DirectoriesControllerDTO3>();
            container.RegisterType<IObjectTypesControllerDTO, ObjectTypesControllerDTO>();
            container.RegisterType<ISearchControllerDTO, SearchControllerDTO>();
            container.RegisterType<ISystemDetailsControllerDTO, SystemDetailsControllerDTO>();
            container.RegisterType<IChoiceListsControllerDTO, ChoiceListsControllerDTO>();
            container.RegisterType<IMembersControllerDTO, MembersControllerDTO>();
            container.RegisterType<IAuthenticationControllerDTO, AuthenticationControllerDTO>();
        }
    }
}
