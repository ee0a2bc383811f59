/*
 * Validates an existing document. It can be identified either by a positive Id or by both Name and
 * Location. Each attribute and the object type are checked by the injected validators.
 */
using FluentValidation;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    public class ExistingDocumentDTOValidator : BaseValidator<ExistingDocumentDTO>
    {
        public ExistingDocumentDTOValidator
            (
                IValidator<ObjectTypeIdentityDTO> objTypeValidator,
                IValidator<AttributeDTO> attributeValidator
            )
        {
            // Without a positive Id, both name parts become required.
            When(model => model.Id <= 0, () =>
            {
                RuleFor(model => model.Name).NotEmpty();
                RuleFor(model => model.Location).NotEmpty();
            });

            // For example, Id 0 with Name "a" and an empty Location fails twice: once here and
            // once at the Location rule.
            RuleFor(model => model.Id).GreaterThan(0).When(model => string.IsNullOrEmpty(model.Location) || string.IsNullOrEmpty(model.Name))
                .WithMessage("'Id' must be set, when 'Location' and 'Name' are not set.");
            RuleForEach(model => model.Attributes).SetValidator(attributeValidator);
            RuleFor(model => model.ObjectType).SetValidator(objTypeValidator);
        }
    }
}
