/*
 * Chooses the validator for an upload's item from its flags. ParentID takes priority, then ByPath,
 * and otherwise the id-and-location validator applies, as it also does when no flags are set. Any
 * flags value other than NoNone is also checked by IsValidInEnum.
 */
using FluentValidation;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Validation.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    public class UploadDocumentDTOValidator : BaseValidator<UploadDocumentDTO>
    {
        public UploadDocumentDTOValidator(IValidator<IdLocationNameIdentityDTO> idLocationNameValidator, IValidator<LocationNameIdentityDTO> locationNameValidator, IValidator<NameIdentityDTO> nameValidator)
        {
            // The non-null rule applies to every flag combination, ahead of the flag-specific
            // validators.
            RuleFor(model => model.Item).NotNull();

            // With no flags, the item gets the same validator as the default branch below.
            When(model => model.Flags == UploadFlags.NoNone, () =>
            {
                //Name used : Id and Location are required
                RuleFor(model => model.Item).SetValidator(idLocationNameValidator);
            });

            When(model => model.Flags != UploadFlags.NoNone, () =>
            {
                RuleFor(model => model.Flags).IsValidInEnum<UploadDocumentDTO, UploadFlags>();

                // Example: ParentID together with ByPath selects the name validator here, and the
                // ByPath branch is skipped because its enclosing branch requires ParentID to be
                // absent.
                When(model => model.Flags.HasFlag(UploadFlags.ParentID), () =>
                {
                    //Name used : Parent Id, Group and Name are required
                    RuleFor(model => model.Item).SetValidator((IValidator<IdLocationNameIdentityDTO>)nameValidator);
                });

                When(model => !model.Flags.HasFlag(UploadFlags.ParentID), () =>
                {
                    When(model => model.Flags.HasFlag(UploadFlags.ByPath), () =>
                    {
                        //Name used : Location and Name are required
                        RuleFor(model => model.Item).SetValidator((IValidator<IdLocationNameIdentityDTO>)locationNameValidator);
                    });
                    // Flags that set neither ParentID nor ByPath fall through to the
                    // id-and-location validator.
                    When(model => !model.Flags.HasFlag(UploadFlags.ByPath), () =>
                    {
                        //Name used : Id and Location are required
                        RuleFor(model => model.Item).SetValidator(idLocationNameValidator);
                    });
                });
            });

        }
    }
}
