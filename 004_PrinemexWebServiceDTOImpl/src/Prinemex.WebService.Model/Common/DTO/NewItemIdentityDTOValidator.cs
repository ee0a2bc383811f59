/*
 * Validates a new item's identity by requiring a non-empty Name and Location; unlike the
 * existing-item rules, it offers no Id alternative.
 */
namespace Prinemex.WebService.Common.DTO.Impl
{
    using FluentValidation;

    using Prinemex.WebService.Validation.DTO.Impl;

    public class NewItemIdentityDTOValidator : BaseValidator<NewItemIdentityDTO>
    {
        public NewItemIdentityDTOValidator()
        {
            RuleFor(model => model.Name).NotEmpty();
            RuleFor(model => model.Location).NotEmpty();
        }
    }
}
