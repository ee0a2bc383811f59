namespace Prinemex.WebService.Documents.DTO.Impl
{
    using Common.DTO;
    using Common.DTO.Impl;
    using FluentValidation;
    using Rights.DTO;
    using Validation.DTO.Impl;

    /// <summary>
    /// Definition of UpdateParameterValidator
    /// </summary>
    public class UpdateDocumentRightsDTOValidator : BaseValidator<UpdateDocumentRightsDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateDocumentRightsDTOValidator" /> class.
        /// </summary>
        /// <param name="itemValidator">The item validator.</param>
        /// <param name="memberRightsValidator">The member rights validator.</param>
        public UpdateDocumentRightsDTOValidator(IValidator<IdLocationNameIdentityDTO> itemValidator, IValidator<FileMemberRightsRequestDTO> memberRightsValidator)
        {
            // Item must be present; the item validator is only applied to a non-null value.
            this.RuleFor(model => model.Item).NotNull()
                .SetValidator(itemValidator);
            this.RuleFor(model => model.DocumentRights).NotNull();
            // RuleForEach raises no error for a null collection, so the separate NotNull rule is
            // what rejects a missing DocumentRights. An empty collection passes both rules.
            this.RuleForEach(model => model.DocumentRights)
                .SetValidator(memberRightsValidator);
        }
    }
}
