/*
 * Validates a work-lock request: Item must be non-null and pass the injected identity validator,
 * and nothing else on the request is checked.
 */
namespace Prinemex.WebService.Directories.DTO.Impl
{
    using FluentValidation;
    using Prinemex.WebService.Common.DTO;
    using Prinemex.WebService.Directories;
    using Prinemex.WebService.Validation.DTO.Impl;

    public class WorkLockDirectoryDTOValidator : BaseValidator<WorkLockDirectoryDTO>
    {
        public WorkLockDirectoryDTOValidator(IValidator<IdLocationNameIdentityDTO> identityValidator)
        {
            this.RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);
        }
    }

}
