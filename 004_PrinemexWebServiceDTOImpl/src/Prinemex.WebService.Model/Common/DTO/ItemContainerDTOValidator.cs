/*
 * Requires Item to be non-null and then checks it with the injected IdLocationNameIdentityDTO
 * validator, which is skipped when Item is null.
 */
namespace Prinemex.WebService.Common.DTO.Impl
{
    using FluentValidation;

    using Prinemex.WebService.Validation.DTO.Impl;

    public class ItemContainerDTOValidator : BaseValidator<ItemContainerDTO>
    {
        public ItemContainerDTOValidator(IValidator<IdLocationNameIdentityDTO> identityValidator)
        {
            RuleFor(model => model.Item)
                .NotNull()
                .SetValidator(identityValidator);
        }
    }
}
