/*
 * Validates a sub-object listing: Item must be present and pass the injected identity validator,
 * and both Entity and Flags must pass IsValidInEnum.
 */
namespace Prinemex.WebService.Directories.DTO.Impl
{
    using FluentValidation;
    using Prinemex.WebService.Common.DTO;
    using Prinemex.WebService.Validation.DTO.Impl;

    public class GetSubObjectsDTOValidator : BaseValidator<GetSubObjectsDTO>
    {
        public GetSubObjectsDTOValidator(IValidator<IdLocationNameIdentityDTO> itemIdentityValidator)
        {
            this.RuleFor(model => model.Item).NotEmpty().SetValidator(itemIdentityValidator);
  
            this.RuleFor(model => model.Entity).IsValidInEnum();
            this.RuleFor(model => model.Flags).IsValidInEnum();
        }
    }
}
