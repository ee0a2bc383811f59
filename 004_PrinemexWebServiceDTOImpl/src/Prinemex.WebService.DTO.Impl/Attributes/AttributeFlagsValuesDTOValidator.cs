using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Attributes.DTO.Impl
{
	/// <summary>
	/// Validates <see cref="AttributeFlagsValuesDTO"/>.
	/// </summary>
	public class AttributeFlagsValuesDTOValidator : BaseValidator<AttributeFlagsValuesDTO>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AttributeFlagsValuesDTOValidator" /> class.
		/// </summary>
		public AttributeFlagsValuesDTOValidator()
		{
			RuleFor(model => model.AttributeFlags)
				.IsValidInEnum()
				.WithMessage("Please provide a valid attributes flag!");

			// A null Values list is allowed; its entries are checked only when the list is
			// present.
			When(model => model.Values != null, 
				() =>
			   {
				   // An empty list passes because there are no entries to check.
				   RuleForEach(model => model.Values)
					   .NotEmpty();
			   });
		}
	}
}
