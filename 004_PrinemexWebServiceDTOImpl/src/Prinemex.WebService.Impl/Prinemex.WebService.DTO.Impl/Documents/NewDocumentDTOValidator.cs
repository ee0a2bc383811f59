/*
 * Validates a new document. Name and Location are always required, and every attribute and the
 * object type are passed to the injected validators.
 */
using FluentValidation;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    public class NewDocumentDTOValidator : BaseValidator<NewDocumentDTO>
    {
        public NewDocumentDTOValidator
            (
                IValidator<ObjectTypeIdentityDTO> objTypeValidator,
                IValidator<AttributeDTO> attributeValidator
            )
        {
            RuleFor(model => model.Name).NotEmpty();
            RuleFor(model => model.Location).NotEmpty();
            RuleForEach(model => model.Attributes).SetValidator(attributeValidator);
            RuleFor(model => model.ObjectType).SetValidator(objTypeValidator);
        }
    }
}
