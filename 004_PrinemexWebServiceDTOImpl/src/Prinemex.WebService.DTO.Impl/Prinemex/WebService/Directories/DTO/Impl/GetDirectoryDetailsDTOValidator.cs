/*
 * Validates a details lookup: Item must be non-null and pass the injected identity validator, and
 * AttributeFlags must pass IsValidInEnum.
 */
namespace Prinemex.WebService.Directories.DTO.Impl
{
    using FluentValidation;
    using Prinemex.WebService.Common.DTO;
    using Prinemex.WebService.Validation.DTO.Impl;

    public class GetDirectoryDetailsDTOValidator : BaseValidator<GetDirectoryDetailsDTO>
    {
        public GetDirectoryDetailsDTOValidator(IValidator<IdLocationNameIdentityDTO> identityValidator)
        {
            this.RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);

            this.RuleFor(model => model.AttributeFlags).IsValidInEnum();
        }
    }
}
