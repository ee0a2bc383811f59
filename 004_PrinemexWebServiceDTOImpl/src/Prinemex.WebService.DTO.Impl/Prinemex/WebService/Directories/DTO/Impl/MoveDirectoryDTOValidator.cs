/*
 * Validates a move request: the source Item and the Target must be present, each checked by its
 * own injected identity validator, and ResponseDetails must pass IsValidInEnum.
 */
namespace Prinemex.WebService.Directories.DTO.Impl
{
    using FluentValidation;
    using Prinemex.WebService.Common.DTO;
    using Prinemex.WebService.Validation.DTO.Impl;

    public class MoveDirectoryDTOValidator : BaseValidator<MoveDirectoryDTO>
    {
        public MoveDirectoryDTOValidator(IValidator<IdLocationNameIdentityDTO> sourceIdentityValidator,
            IValidator<IdLocationNameEntityIdentityDTO> targetIdentityValidator)
        {
            this.RuleFor(model => model.Item).NotEmpty().SetValidator(sourceIdentityValidator);
            // Unlike Item, Target is checked by the entity-aware identity validator.
            this.RuleFor(model => model.Target).NotEmpty().SetValidator(targetIdentityValidator);
  
            this.RuleFor(model => model.ResponseDetails).IsValidInEnum();
        }
    }
}
