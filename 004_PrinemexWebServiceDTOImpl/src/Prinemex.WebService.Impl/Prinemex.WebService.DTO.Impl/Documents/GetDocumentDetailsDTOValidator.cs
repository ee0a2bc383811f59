using FluentValidation;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    /// <summary>
    /// ValidationOptions for <see cref="GetDocumentDetailsDTO"/>
    /// <para>
    /// Checks that the item is validated by <paramref name="identityValidator"/>.
    /// Ids are used when set.
    /// </para>
    /// <para>
    /// Checks that all enum-values are correct set.
    /// </para>
    /// </summary>
    public class GetDocumentDetailsDTOValidator : BaseValidator<GetDocumentDetailsDTO>
    {
        /// <summary>
        /// The identity is required, and the attribute flags must be a valid enum value.
        /// </summary>
        public GetDocumentDetailsDTOValidator
            (
                IValidator<IdLocationNameIdentityDTO> identityValidator
            )
        {
            // A null Item fails here, since the child validator is not run on null.
            RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);

            // Unlike Flags in the delete validator, AttributeFlags has no NotSet exemption.
            RuleFor(model => model.AttributeFlags).IsValidInEnum();
        }
    }
}
