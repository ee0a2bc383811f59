namespace Prinemex.WebService.Documents.HtmlPreview.DTO.Impl
{
    using Common.DTO;
    using Common.DTO.Impl;
    using FluentValidation;
    using Validation.DTO.Impl;

    /// <summary>
    /// Validator for HtmlPreviewDTO.
    /// </summary>
    public class HtmlPreviewDTOValidator : BaseValidator<HtmlPreviewDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlPreviewDTOValidator" /> class.
        /// </summary>
        /// <param name="identityValidator">The identity validator.</param>
        /// <param name="resolutionValidator">The resolution validator.</param>
        public HtmlPreviewDTOValidator(IValidator<IdLocationNameIdentityDTO> identityValidator, IValidator<ResolutionDTO> resolutionValidator)
        {
            // Item is required. The identity validator runs only on a non-null Item.
            this.RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);
            this.RuleFor(model => model.FontDpi).GreaterThan(0);
            // NotEmpty also rejects the enum's default value, so a GraphicType equal to 0 fails
            // even if it is a defined member. IsValidInEnum then rejects undefined values.
            this.RuleFor(model => model.GraphicType).NotEmpty().IsValidInEnum<HtmlPreviewDTO, GraphicType>();
            // For example, 1 and 100 pass, while 0 and 101 fail.
            this.RuleFor(model => model.JpegQuality).InclusiveBetween(1, 100);
            this.RuleFor(model => model.NumberOfPages).GreaterThan(0);
            // There is no NotNull on Resolution, so a null Resolution passes. Width and Height are
            // checked only when one is supplied.
            this.RuleFor(model => model.Resolution).SetValidator(resolutionValidator);
        }
    }
}
