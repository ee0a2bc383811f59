using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Attributes.DTO.Impl
{
	/// <summary>
	/// Validates <see cref="AttributeDTO"/>.
	/// </summary>
	public class AttributeDTOValidator : BaseValidator<AttributeDTO>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AttributeDTOValidator" /> class.
		/// </summary>
		public AttributeDTOValidator()
		{
			// Name is required: NotEmpty rejects null, empty and, for strings, whitespace-only
			// values.
			RuleFor(model => model.Name)
				.NotEmpty();
		}
	}
}
