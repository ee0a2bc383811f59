namespace Prinemex.WebService.Documents.HtmlPreview.DTO.Impl
{
    using Validation.DTO.Impl;
    using FluentValidation;

    /// <summary>
    /// Validator for ResolutionDTO.
    /// </summary>
    public class ResolutionDTOValidator : BaseValidator<ResolutionDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResolutionDTOValidator" /> class.
        /// </summary>
        public ResolutionDTOValidator()
        {
            // A missing or zero Width fails NotEmpty, and a negative one such as -1 fails
            // GreaterThan(0). Only positive values pass.
            this.RuleFor(model => model.Width).NotEmpty().GreaterThan(0);
            this.RuleFor(model => model.Height).NotEmpty().GreaterThan(0);
        }
    }
}
