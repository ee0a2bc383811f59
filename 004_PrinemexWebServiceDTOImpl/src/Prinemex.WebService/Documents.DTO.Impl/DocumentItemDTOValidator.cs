namespace Prinemex.WebService.Documents.DTO.Impl
{
    using Common.DTO;
    using Common.DTO.Impl;
    using FluentValidation;
    using Validation.DTO.Impl;

    ///<summary>
    /// Validation class for DocumentItemContainerDTO.
    ///</summary>
    public class DocumentItemDTOValidator : BaseValidator<DocumentItemContainerDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentItemDTOValidator" /> class.
        /// </summary>
        /// <param name="identityValidator">Validator for identity values.</param>
        public DocumentItemDTOValidator(IValidator<IdLocationNameIdentityDTO> identityValidator)
        {
            // A null Item fails NotNull. The identity validator runs only on a non-null Item,
            // because FluentValidation skips child validators for null values.
            this.RuleFor(model => model.Item).NotNull()
                .SetValidator(identityValidator);
        }
    }
}
