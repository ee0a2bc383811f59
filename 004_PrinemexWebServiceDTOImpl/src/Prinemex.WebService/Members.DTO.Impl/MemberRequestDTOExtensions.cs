/*
 * Checks that a member request identifies its member either by a positive Id or by a Name together
 * with a MemberType.
 */
namespace Prinemex.WebService.Members.DTO.Impl
{
    using Common;
    using Common.DTO;
    using Common.DTO.Impl;
    using FluentValidation;
    using Validation.DTO.Impl;

    /// <summary>
    /// Definition of MemberRequestDTO
    /// </summary>
    public class MemberRequestDTOValidator : BaseValidator<MemberRequestDTO>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MemberRequestDTOValidator" /> class.
        /// </summary>
        /// <param name="itemValidator">The item validator.</param>
        public MemberRequestDTOValidator(IValidator<IdLocationNameIdentityDTO> itemValidator)
        {
            // An Id of zero or below leaves only Name and MemberType to find the member, so both
            // become required.
            this.When(
                model => model.Id <= 0,
                () =>
                {
                    this.RuleFor(model => model.Name).NotEmpty();
                    this.RuleFor(model => model.MemberType).NotEmpty();
                });

            // If Name is empty or MemberType is Undefined, the Id must be positive instead; for
            // example, Id 5 with no Name passes.
            this.RuleFor(model => model.Id).GreaterThan(0).When(model => model.MemberType == MemberTypesDTO.Undefined || string.IsNullOrEmpty(model.Name))
                .WithMessage("'Id' must be set, when 'MemberType' and 'Name' are not set.");
        }
    }
}
