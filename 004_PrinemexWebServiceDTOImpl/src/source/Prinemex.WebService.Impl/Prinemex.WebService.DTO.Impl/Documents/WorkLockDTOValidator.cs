/*
 * Work-lock requests need a non-null Item that passes the injected id, location and name identity
 * validator.
 */
using FluentValidation;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    public class WorkLockDTOValidator : BaseValidator<WorkLockDTO>
    {
        public WorkLockDTOValidator
            (
                IValidator<IdLocationNameIdentityDTO> identityValidator
            )
        {
            RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);
        }
    }
}
