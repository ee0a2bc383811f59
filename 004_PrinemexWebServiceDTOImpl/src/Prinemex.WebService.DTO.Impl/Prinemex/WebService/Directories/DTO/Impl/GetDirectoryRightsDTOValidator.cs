/*
 * Validates a rights lookup by requiring a non-null Item and applying the injected identity
 * validator to it; no other member is checked.
 */
namespace Prinemex.WebService.Directories.DTO.Impl
{
    using FluentValidation;
    using Prinemex.WebService.Common.DTO;
    using Prinemex.WebService.Validation.DTO.Impl;

    public class GetDirectoryRightsDTOValidator : BaseValidator<GetDirectoryRightsDTO>
    {
        public GetDirectoryRightsDTOValidator(IValidator<IdLocationNameIdentityDTO> identityValidator)
        {
            this.RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);
        }
    }
}
