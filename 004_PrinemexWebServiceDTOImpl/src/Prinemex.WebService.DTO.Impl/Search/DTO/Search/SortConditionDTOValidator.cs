using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Search.DTO.Impl
{
	/// <summary>
	/// Defines the validation rules for SortConditionDTO objects.
	/// </summary>
	public class SortConditionDTOValidator : Prinemex.WebService.Validation.DTO.Impl.BaseValidator<SortConditionDTO>
	{
		#region [ ctor ]

		/// <summary>
		/// Initializes a new instance of the <code>SortConditionDTOValidator</code> class.<br />
		/// Implements validation rules by using a fluent syntax.
		/// </summary>
		public SortConditionDTOValidator()
		{
			// NotEmpty rejects a null, empty or whitespace-only AttributeName.
			RuleFor(model => model.AttributeName).NotEmpty();

			// Direction has no NotEmpty, so its zero value passes if EnumValidator accepts it.
			RuleFor(model => model.Direction).IsValidInEnum();
		}

		#endregion
	}
}
