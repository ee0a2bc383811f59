/*
 * Validates a create request by requiring Item and handing its content checks to the injected
 * new-directory validator.
 */
namespace Prinemex.WebService.Directories.DTO.Impl
{
    using FluentValidation;
    using Prinemex.WebService.Validation.DTO.Impl;

    public class CreateDirectoryDTOValidator : BaseValidator<CreateDirectoryDTO>
    {
        public CreateDirectoryDTOValidator(IValidator<NewDirectoryDTO> newDirectoryValidator)
        {
            this.RuleFor(model => model.Item).NotNull().SetValidator(newDirectoryValidator);
        }
    }
}
