using FluentValidation;
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Directories;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    /// <summary>
    /// ValidationOptions for <see cref="UploadDocumentDTO"/>
    /// <para>
    /// Ignores referenced values.
    /// </para>
    /// <para>
    /// Checks id-value, when directly uploading to a <see cref="IBox"/> without specifing the <see cref="UploadFlags"/> with enum.
    /// </para>
    /// <para>
    /// Checks id-value or names, when uploading to a <see cref="IBox"/> with specifing the <see cref="UploadFlags"/> to either
    /// <c>0x00000008</c> (<see cref="UploadFlags.UseObjectType"/>), 
    /// <c>0x00000001</c> (<see cref="UploadFlags.CreateOnDemand"/>).
    /// </para>
    /// <para>
    /// Checks only names, when uploading to a <see cref="IBox"/> with specifing the <see cref="UploadFlags"/> to <c>0x00000008</c> (<see cref="UploadFlags.UseObjectType"/>)
    /// and <c>0x00000001</c> (<see cref="UploadFlags.CreateOnDemand"/>).
    /// </para>
    /// </summary>
    public class UploadDocumentDTOValidator : BaseValidator<UploadDocumentDTO>
    {
        /// <summary>
        /// Chooses the identity validator for Item from Flags. NotSet and the absence of both
        /// UseObjectType and CreateOnDemand use the id-based validator.
        /// </summary>
        public UploadDocumentDTOValidator
            (
                IValidator<Common.DTO.IdLocationNameIdentityDTO> idLocationNameValidator,
                IValidator<LocationNameIdentityDTO> locationNameValidator,
                IValidator<NameIdentityDTO> nameValidator
            )
        {
            //
            // Any can be null, if id is given.
            //
            RuleFor(model => model.Item).NotNull();
            //
            // Direct upload to Box, validated identity must be id, 
            // because the box name isn't unique.
            //
            When(model => model.Flags == UploadFlags.NotSet, () =>
            {
                // With no flags, only the id-capable identity validator applies.
                RuleFor(model => model.Item).SetValidator(idLocationNameValidator);
            });

            When(model => model.Flags != UploadFlags.NotSet, () =>
            {
                // Combined flags are checked as one value here before the branches test single
                // bits.
                RuleFor(model => model.Flags).IsValidInEnum();

                //
                // UseObjectType - Document (object type) in a box
                // The id must not be set!
                //
                When(model => model.Flags.HasFlag(UploadFlags.UseObjectType), () =>
                {
                    // UseObjectType takes precedence. With UseObjectType | CreateOnDemand, only
                    // this name check applies.
                    RuleFor(model => model.Item).SetValidator(nameValidator);
                });

                // The CreateOnDemand branches are reached only when UseObjectType is absent.
                When(model => !model.Flags.HasFlag(UploadFlags.UseObjectType), () =>
                {
                    //
                    // CreateOnDemand - Document in a box
                    // Box id must not be set!
                    // In this case, its possible to use the box name.
                    //
                    When(model => model.Flags.HasFlag(UploadFlags.CreateOnDemand), () =>
                    {
                        // Example: Flags = CreateOnDemand validates Item against Location and Name
                        // only.
                        RuleFor(model => model.Item).SetValidator(locationNameValidator);
                    });

                    //
                    // Without CreateOnDemand - Document in a box
                    // Here the box id is needed, because the box name isn't unique.
                    //
                    When(model => !model.Flags.HasFlag(UploadFlags.CreateOnDemand), () =>
                    {
                        // Other flags without UseObjectType or CreateOnDemand fall back to the
                        // id-based validator, as with NotSet.
                        RuleFor(model => model.Item).SetValidator(idLocationNameValidator);
                    });
                });
            });
        }
    }
}
