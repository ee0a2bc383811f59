/*
 * Requires Item to be present, then validates it with the existing-document rules.
 */
using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    public class UpdateDocumentDTOValidator : BaseValidator<UpdateDocumentDTO>
    {
        public UpdateDocumentDTOValidator(IValidator<ExistingDocumentDTO> itemValidator)
        {
            RuleFor(model => model.Item).NotNull().SetValidator(itemValidator);
        }
    }
}
