using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Rights.DTO.Impl
{
	/// <summary>
	/// Defines the validation rules for <code>FileMemberRightsRequestDTO</code> objects.
	/// </summary>
	public class FileMemberRightsRequestDTOValidator : BaseValidator<FileMemberRightsRequestDTO>
	{
		/// <summary>
		/// Initializes a new instance of the <code>FileMemberRightsRequestDTOValidator</code> class.<br />
		/// Implements validation rules by using a fluency syntax.
		/// </summary>
		public FileMemberRightsRequestDTOValidator(
			IValidator<Prinemex.WebService.Members.DTO.MemberRequestDTO> memberValidator)
		{
			// Member is required, and the member validator runs only when Member is present.
			RuleFor(model => model.Member).NotNull().SetValidator(memberValidator);
			// NotEmpty also rejects a null Rights value and a default value.
			RuleFor(model => model.Rights).NotEmpty();
		}
	}
}
