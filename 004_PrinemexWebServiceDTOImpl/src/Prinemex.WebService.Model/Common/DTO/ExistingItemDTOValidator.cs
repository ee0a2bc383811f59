/*
 * Accepts an existing-item identity that has either a positive Id or a non-empty Name and
 * Location.
 */
namespace Prinemex.WebService.Common.DTO.Impl
{
    using FluentValidation;

    using Prinemex.WebService.Validation.DTO.Impl;

    public class ExistingItemDTOValidator : BaseValidator<ExistingItemIdentityDTO>
    {
        public ExistingItemDTOValidator()
        {
            When(model => 0 >= model.Id, () =>
            {
                RuleFor(model => model.Name).NotEmpty();
                RuleFor(model => model.Location).NotEmpty();
            });

            // With Id 0 and an empty Name, both this rule and the Name rule fail; with Id 0 and
            // both Name and Location set, validation passes.
            RuleFor(model => model.Id)
                .GreaterThan(0)
                .When(model => string.IsNullOrEmpty(model.Location) || string.IsNullOrEmpty(model.Name))
                .WithMessage("'Id' must be set, when 'Location' and 'Name' are not set.");
        }
    }
}
