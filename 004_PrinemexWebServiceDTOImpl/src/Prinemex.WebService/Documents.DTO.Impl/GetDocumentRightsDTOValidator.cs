namespace Prinemex.WebService.Documents.DTO.Impl
{
    using Common.DTO;
    using Common.DTO.Impl;
    using FluentValidation;
    using Validation.DTO.Impl;

    /// <summary>
    /// Definitions of GetDocumentRightsDTOValidator
    /// </summary>
    public class GetDocumentRightsDTOValidator : BaseValidator<GetDocumentRightsDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDocumentRightsDTOValidator" /> class.
        /// </summary>
        /// <param name="identityValidator">The identity validator.</param>
        public GetDocumentRightsDTOValidator(IValidator<IdLocationNameIdentityDTO> identityValidator)
        {
            // Item is required. Identity checks run only on a non-null Item.
            this.RuleFor(model => model.Item).NotNull()
                .SetValidator(identityValidator);
        }
    }
}
