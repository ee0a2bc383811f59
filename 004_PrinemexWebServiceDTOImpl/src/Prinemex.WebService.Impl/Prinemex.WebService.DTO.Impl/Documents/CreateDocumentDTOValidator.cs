using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    /// <summary>
    /// ValidationOptions for <see cref="CreateDocumentDTO"/>
    /// <para>
    /// Checks that the item is set and validated as <see cref="NewDocumentDTO"/> with <paramref name="newDocumentValidator"/>.
    /// </para>
    /// </summary>
    public class CreateDocumentDTOValidator : BaseValidator<CreateDocumentDTO>
    {
        /// <summary>
        /// Creating a document needs a complete NewDocumentDTO.
        /// </summary>
        public CreateDocumentDTOValidator
            (
                IValidator<NewDocumentDTO> newDocumentValidator
            )
        {
            // SetValidator skips null values, so a missing Item is rejected only by NotNull.
            RuleFor(model => model.Item).NotNull().SetValidator(newDocumentValidator);
        }
    }
}
