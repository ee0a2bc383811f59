/*
 * Requires a non-empty Name, so null, empty or whitespace-only names fail validation.
 */
using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Common.DTO.Impl
{
    public class NameIdentityDTOValidator : BaseValidator<NameIdentityDTO>
    {
        public NameIdentityDTOValidator()
        {
            RuleFor(model => model.Name).NotEmpty();
        }
    }
}
