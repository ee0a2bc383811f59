using FluentValidation;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Documents.DTO.Impl
{
    /// <summary>
    /// ValidationOptions for <see cref="MoveDocumentDTO"/>
    /// <para>
    /// Checks that the source is validated by <paramref name="sourceIdentityValidator"/>.
    /// Ids are used when set.
    /// </para>
    /// <para>
    /// Checks that the target is validated by <paramref name="targetIdentityValidator"/>.
    /// Ids will win always, you can't mix, e.g. Target.Location with Target.Id.
    /// </para>
    /// <para>
    /// Checks that all enum-values are correct set.
    /// </para>
    /// </summary>
    public class MoveDocumentDTOValidator : BaseValidator<MoveDocumentDTO>
    {
        /// <summary>
        /// Source and target are both required, and ResponseDetails must be a valid enum value.
        /// </summary>
        public MoveDocumentDTOValidator
            (
                IValidator<IdLocationNameIdentityDTO> sourceIdentityValidator,
                IValidator<Common.DTO.IdLocationNameEntityIdentityDTO> targetIdentityValidator
            )
        {
            // NotEmpty rejects a null source before the identity validator would run.
            RuleFor(model => model.Item).NotEmpty().SetValidator(sourceIdentityValidator);
            // The target uses the entity-identity validator, not the source's identity validator.
            RuleFor(model => model.Target).NotEmpty().SetValidator(targetIdentityValidator);

            RuleFor(model => model.ResponseDetails).IsValidInEnum();
        }
    }
}
