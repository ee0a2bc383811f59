using FluentValidation;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    /// <summary>
    /// ValidationOptions for <see cref="DeleteDocumentDTO"/>
    /// <para>
    /// Checks that the item is validated by <paramref name="identityValidator"/>.
    /// Ids are used when set.
    /// At least the id or name for document needs to present to proceed.
    /// </para>
    /// <para>
    /// Checks that all enum-values are correct set.
    /// </para>
    /// </summary>
    public class DeleteDocumentDTOValidator : BaseValidator<DeleteDocumentDTO>
    {
        /// <summary>
        /// The identity is required. Flags are checked only when set, and ResponseDetails always.
        /// </summary>
        public DeleteDocumentDTOValidator
            (
                IValidator<IdLocationNameIdentityDTO> identityValidator
            )
        {
            // Without NotNull, a null Item would pass, because the child validator skips null.
            RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);

            // NotSet bypasses the enum check, so a request without flags passes unchanged.
            When(model => model.Flags != Prinemex.WebService.Documents.DeleteDocumentFlags.NotSet, () =>
            {
                RuleFor(model => model.Flags).IsValidInEnum();
            });

            RuleFor(model => model.ResponseDetails).IsValidInEnum();
        }
    }
}
