/*
 * Checks only that a pair's Name is non-empty; its value is not validated here.
 */
using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Common.DTO.Impl
{
    public class NameValuePairDTOValidator : BaseValidator<NameValuePairDTO>
    {
        public NameValuePairDTOValidator()
        {
            RuleFor(model => model.Name).NotEmpty();
        }
    }
}
