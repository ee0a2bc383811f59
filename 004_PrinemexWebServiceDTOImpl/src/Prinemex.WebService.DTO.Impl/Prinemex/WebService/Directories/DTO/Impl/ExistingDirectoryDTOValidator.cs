/*
 * Validates the identity of an existing directory, which can be given either by a positive Id or
 * by both Name and Location; injected validators check attributes and object type.
 */
namespace Prinemex.WebService.Directories.DTO.Impl
{
    using FluentValidation;
    using Prinemex.WebService.Attributes.DTO;
    using Prinemex.WebService.Common.DTO;
    using Prinemex.WebService.ObjectTypes.DTO;
    using Prinemex.WebService.Validation.DTO.Impl;

    public class ExistingDirectoryDTOValidator : BaseValidator<ExistingDirectoryIdentityDTO>
    {
        public ExistingDirectoryDTOValidator(IValidator<ObjectTypeIdentityDTO> objTypeValidator,
            IValidator<AttributeDTO> attributeValidator)
        {
            // Example: Id 0 with Name set and Location empty fails Location here and also fails
            // the Id rule below, giving two errors.
            this.When(model => model.Id <= 0, () =>
            {
                this.RuleFor(model => model.Name).NotEmpty();
                this.RuleFor(model => model.Location).NotEmpty();
            });

            this.RuleFor(model => model.Id).GreaterThan(0)
                .When(model => string.IsNullOrEmpty(model.Location) || string.IsNullOrEmpty(model.Name),
                    ApplyConditionTo.AllValidators)
                .WithMessage("'Id' must be set, when 'Location' and 'Name' are not set.");

            // A null Attributes list or ObjectType produces no error; only values that are present
            // are checked.
            this.RuleForEach(model => model.Attributes).SetValidator(attributeValidator);
            this.RuleFor(model => model.ObjectType).SetValidator(objTypeValidator);
        }
    }
}
