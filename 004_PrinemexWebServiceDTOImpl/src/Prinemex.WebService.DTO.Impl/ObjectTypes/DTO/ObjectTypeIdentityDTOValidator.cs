using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.ObjectTypes.DTO.Impl
{
	/// <summary>
	/// Defines the validation rules for <code>ObjectTypeIdentityDTO</code> objects.
	/// </summary>
	public class ObjectTypeIdentityDTOValidator : BaseValidator<ObjectTypeIdentityDTO>
	{
		/// <summary>
		/// Initializes a new instance of the <code>ObjectTypeIdentityDTOValidator</code> class.<br />
		/// Implements validation rules by using a fluency syntax.
		/// </summary>
		public ObjectTypeIdentityDTOValidator()
		{
			// Without a positive Id, Name is the only identifier, so it must not be empty.
			When(model => (model.Id <= 0), () =>
			{
				RuleFor(model => model.Name).NotEmpty();
			});

			// This mirrors the rule above. With Id 0 and an empty Name, both rules fail and two
			// errors are reported.
			RuleFor(model => model.Id).GreaterThan(0).When(model => 
				(string.IsNullOrEmpty(model.Name)))
				.WithMessage("'Id' must be set, when 'Name' is not set.");
		}
	}
}
