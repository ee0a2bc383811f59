/*
 * Validates download requests: the item must be present and must pass the injected identity
 * validator, and the flags are enum-checked only when they are set.
 */
using FluentValidation;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Validation.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    public class DownloadDocumentDTOValidator : BaseValidator<DownloadDocumentDTO>
    {
        public DownloadDocumentDTOValidator(IValidator<IdLocationNameIdentityDTO> identityValidator)
        {
            RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);

            // A NoNone value skips the enum check entirely.
            When(model => model.Flags != DownloadFlags.NoNone, () =>
            {
                RuleFor(model => model.Flags).IsValidInEnum<DownloadDocumentDTO, DownloadFlags>();
            });
        }
    }
}
