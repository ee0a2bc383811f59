namespace Prinemex.WebService.Documents.Thumbnail.DTO.Impl
{
    using Common.DTO;
    using Common.DTO.Impl;
    using FluentValidation;
    using Validation.DTO.Impl;

    /// <summary>
    /// Validator for ThumbnailDTO
    /// </summary>
    public class ThumbnailDTOValidator : BaseValidator<ThumbnailDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailDTOValidator" /> class.
        /// </summary>
        /// <param name="identityValidator">The identity validator.</param>
        public ThumbnailDTOValidator(IValidator<IdLocationNameIdentityDTO> identityValidator)
        {
            // Item is required. The identity validator is skipped when Item is null, so only the
            // NotNull error is reported then.
            this.RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);
        }
    }
}
