using FluentValidation;
using Prinemex.WebService.Binary.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    /// <summary>
    /// ValidationOptions for <see cref="DownloadDocumentDTO" />.
    /// <para>
    /// Checks that the item is validated by <paramref name="identityValidator"/>.
    /// </para>
    /// <para>
    /// Checks that the flags are correct set, when given.
    /// </para>
    /// </summary>
    public class DownloadDocumentDTOValidator : BaseValidator<DownloadDocumentDTO>
    {
        /// <summary>
        /// Same shape as the delete validator, but without ResponseDetails.
        /// </summary>
        public DownloadDocumentDTOValidator
            (
                IValidator<IdLocationNameIdentityDTO> identityValidator
            )
        {
            // NotNull is required because SetValidator ignores a null Item.
            RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);

            // The enum check applies only when Flags differs from NotSet.
            When(model => model.Flags != Prinemex.WebService.Documents.DownloadFlags.NotSet, () =>
            {
                RuleFor(model => model.Flags).IsValidInEnum();
            });
        }
    }
}
