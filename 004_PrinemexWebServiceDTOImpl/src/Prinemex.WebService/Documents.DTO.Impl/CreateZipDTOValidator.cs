namespace Prinemex.WebService.Documents.DTO.Impl
{
    using System.Collections.ObjectModel;
    using Common.DTO;
    using Common.DTO.Impl;
    using FluentValidation;
    using Validation.DTO.Impl;

    /// <summary>
    /// Definitions of CreateZipDTO validator
    /// </summary>
    public class CreateZipDTOValidator : BaseValidator<DownloadDocumentsDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateZipDTOValidator"/> class.
        /// </summary>
        /// <param name="identityValidator">The identity validator.</param>
        public CreateZipDTOValidator(IValidator<Collection<IdLocationNameIdentityDTO>> identityValidator)
        {
            // Items is required, so a null list fails here. The identity validator is typed for
            // the whole Collection, so it gets the list as one value rather than being run once
            // per element.
            this.RuleFor(model => model.Items).NotNull().SetValidator(identityValidator);
        }
    }
}
