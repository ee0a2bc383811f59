/*
 * Validates an identity by a positive Id or, failing that, by a non-empty Name.
 */
namespace Prinemex.WebService.Common.DTO.Impl
{
    using FluentValidation;

    using Prinemex.WebService.Validation.DTO.Impl;

    public class IdNameIdentityDTOValidator : BaseValidator<IdNameIdentityDTO>
    {
        public IdNameIdentityDTOValidator()
        {
            When(model => model.Id <= 0, () =>
            {
                RuleFor(model => model.Name).NotEmpty();
            });

            // Id 0 with an empty Name gives two errors, this one and the Name rule's; Id 0 with a
            // Name passes.
            RuleFor(model => model.Id)
                .GreaterThan(0)
                .When(model => string.IsNullOrEmpty(model.Name))
                .WithMessage("'Id' must be set, when 'Name' is not set.");
        }
    }
}
