/*
 * Requires both Name and Location to be non-empty, rejecting null, empty or whitespace-only
 * strings, with no Id alternative.
 */
namespace Prinemex.WebService.Common.DTO.Impl
{
    using FluentValidation;

    using Prinemex.WebService.Validation.DTO.Impl;

    public class LocationNameIdentityDTOValidator : BaseValidator<LocationNameIdentityDTO>
    {
        public LocationNameIdentityDTOValidator()
        {
            RuleFor(model => model.Name).NotEmpty();
            RuleFor(model => model.Location).NotEmpty();
        }
    }
}
