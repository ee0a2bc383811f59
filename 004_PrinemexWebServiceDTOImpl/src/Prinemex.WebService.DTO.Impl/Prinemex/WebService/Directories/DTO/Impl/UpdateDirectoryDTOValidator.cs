/*
 * Validates an update request by requiring Item and applying the injected existing-directory
 * identity validator to it.
 */
namespace Prinemex.WebService.Directories.DTO.Impl
{
    using FluentValidation;
    using Prinemex.WebService.Validation.DTO.Impl;

    public class UpdateDirectoryDTOValidator : BaseValidator<UpdateDirectoryDTO>
    {
        public UpdateDirectoryDTOValidator(IValidator<ExistingDirectoryIdentityDTO> itemValidator)
        {
            this.RuleFor(model => model.Item).NotNull().SetValidator(itemValidator);
        }
    }
}
