/*
 * Validates a new-directory request: Name and Location must be non-empty, each attribute goes
 * through the injected attribute validator, and ObjectType goes through the injected object-type
 * validator.
 */
using FluentValidation;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Directories.DTO.Impl
{
    public class NewDirectoryDTOValidator : BaseValidator<NewDirectoryDTO>
    {
        public NewDirectoryDTOValidator(
            IValidator<ObjectTypeIdentityDTO> objTypeValidator,
            IValidator<Attributes.DTO.AttributeDTO> attributeValidator)
        {
            RuleFor(model => model.Name)
                .NotEmpty();

            RuleFor(model => model.Location)
                .NotEmpty();

            RuleForEach(model => model.Attributes)
                .SetValidator(attributeValidator);

            // With no NotNull rule, a null ObjectType passes, because FluentValidation skips child
            // validators on null.
            RuleFor(model => model.ObjectType)
                .SetValidator(objTypeValidator);
        }
    }
}
