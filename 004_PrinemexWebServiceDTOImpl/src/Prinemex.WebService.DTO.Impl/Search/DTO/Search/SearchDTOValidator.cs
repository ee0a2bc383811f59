using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Validation.DTO.Impl;

namespace Prinemex.WebService.Search.DTO.Impl
{
	/// <summary>
	/// Defines the validation rules for SearchDTO objects.
	/// </summary>
	public class SearchDTOValidator : BaseValidator<SearchDTO>
	{
		#region [ ctor ]

		/// <summary>
		/// Initializes a new instance of the <code>SearchDTOValidator</code> class.<br />
		/// Implements validation rules by using a fluency syntax.
		/// </summary>
		public SearchDTOValidator(IValidator<SearchConditionDTO> searchConditionsValidator,
			IValidator<SortConditionDTO> sortingValidator)
		{
			// NotEmpty rejects the zero value of Mode even if that value is defined in its enum.
			RuleFor(model => model.Mode).NotEmpty().IsValidInEnum().WithMessage(
				"Please provide a valid search mode!");

			// Entity has no NotEmpty, so its zero value passes whenever EnumValidator accepts it.
			RuleFor(model => model.Entity).IsValidInEnum().WithMessage(
				"Please provide a valid search entity!");

			RuleFor(model => model.AttributeFlags).IsValidInEnum();

			// Validate each search condition, as defined in SearchConditionDTOValidator
			RuleFor(model => model.Conditions).NotNull();

			RuleForEach(model => model.Conditions).SetValidator(searchConditionsValidator);

			// Only the totals are compared. Conditions with (0 left, 1 right) and (1 left, 0
			// right) sum to 1 and 1 and pass even though the right bracket comes first.
			RuleFor(model => model.Conditions).Must(HasValidAmountOfBrackets).WithMessage(
				"Please provide an even amount of left- and right-brackets for the search conditions!");

			// A single condition needs no relation, so the check starts at two conditions.
			When(model => ((model.Conditions != null) && (model.Conditions.Count > 1)), () =>
			{
				RuleFor(model => model.Conditions).Must(HasValidSearchRelations).WithMessage(
					"Please be sure that all search conditions, except of the last one, have a valid search relation set!");
			});

			// Sorting is optional, and it is validated only when given.
			When(model => (model.Sorting != null), () =>
			{
				RuleFor(model => model.Sorting).SetValidator(sortingValidator);
			});
		}

		/// <summary>
		/// Determines whether the amount of left brackets is equal to the amount of right
		/// brackets of the given search condition collection.
		/// </summary>
		/// <param name="conditions">The collection of search conditions</param>
		/// <returns>Returns <code>true</code>, if the amount of left brackets is equal to
		/// the amount of right brackets of the given search condition collection, otherwise
		/// <code>false</code>.</returns>
		private bool HasValidAmountOfBrackets(IList<SearchConditionDTO> conditions)
		{
			// A null list fails here as well, adding a bracket error next to the NotNull error.
			if (conditions == null) {
				return false;
			}

			return (conditions.Sum(model => model.LeftBrackets) == conditions.Sum(model => model.RightBrackets));
		}

		/// <summary>
		/// Determines whether all search conditions, except of the last one, have valid
		/// search relations.
		/// </summary>
		/// <param name="conditions">The collection of search conditions</param>
		/// <returns>Returns <code>true</code>, if all search conditions, except of the last
		/// one, have valid search relations, otherwise <code>false</code>.</returns>
		private bool HasValidSearchRelations(IList<SearchConditionDTO> conditions)
		{
			if (conditions == null) {
				return false;
			}

			int relationCount = 0;
			// The last condition is not checked, so its relation may be anything. For example,
			// three conditions need a relation at indexes 0 and 1.
			for (int i = 0; i < (conditions.Count - 1); i++) {
				if (conditions[i].SearchRelation != SearchRelation.None) {
					relationCount++;
				}
			}

			// This is true only when no checked condition has SearchRelation.None.
			return (relationCount == (conditions.Count - 1));
		}

		#endregion
	}
}
