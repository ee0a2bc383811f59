using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Search.DTO.Impl
{
	/// <summary>
	/// Defines the validation rules for <code>SearchConditionDTO</code> objects.
	/// </summary>
	public class SearchConditionDTOValidator : Prinemex.WebService.Validation.DTO.Impl.BaseValidator<SearchConditionDTO>
	{
		/// <summary>
		/// Initializes a new instance of the <code>SearchConditionDTOValidator</code> class.<br />
		/// Implements validation rules by using a fluent syntax.
		/// </summary>
		public SearchConditionDTOValidator()
		{
			// Both rules below use this text, so a condition with neither Column nor Name reports
			// it twice.
			var errorMessage = "Please provide the attribute's column name or the attribute's name.";

			// Check if the column is set
			RuleFor(model => model.Column).NotEmpty().When(model => string.IsNullOrEmpty(model.Name))
				.WithMessage(errorMessage);

			// Check if the name is set
			RuleFor(model => model.Name).NotEmpty().When(model => string.IsNullOrEmpty(model.Column))
				.WithMessage(errorMessage);

			// SubItems must be present, if the column name is "subObjects"
			RuleFor(model => model.SubItems).NotNull().When(model => 
				(!string.IsNullOrEmpty(model.Column) && model.Column.ToLower().Equals("subobjects")));

			// The SubItems null test is required because reading Count on a null list would throw.
			// The rule above already reports a null list.
			RuleFor(model => model.SubItems.Count).GreaterThan(0).When(
				(model => (model.SubItems != null) &&
				!string.IsNullOrEmpty(model.Column) && 
				model.Column.ToLower().Equals("subobjects"))).WithMessage("Please provide at least one entry in the 'SubItems' array!");

			// NotEmpty rejects the enum's default value, so an operator whose value is zero never
			// passes.
			RuleFor(model => model.SearchOperator).NotEmpty().IsValidInEnum()
				.WithMessage("Please provide a valid search operator!");
		}
	}
}
