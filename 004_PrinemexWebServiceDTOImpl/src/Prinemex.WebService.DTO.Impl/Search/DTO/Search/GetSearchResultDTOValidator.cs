using System;
using FluentValidation;

namespace Prinemex.WebService.Search.DTO.Impl
{
	/// <summary>
	/// Defines the validation rules for GetSearchResultDTO objects.
	/// </summary>
	public class GetSearchResultDTOValidator : Prinemex.WebService.Validation.DTO.Impl.BaseValidator<GetSearchResultDTO>
	{
		#region [ ctor ]

		/// <summary>
		/// Initializes a new instance of the <code>GetSearchResultDTOValidator</code> class.<br />
		/// Implements validation rules by using a fluency syntax.
		/// </summary>
		public GetSearchResultDTOValidator()
		{
			// Same check as for disposing: an unset SearchId fails.
			RuleFor(model => model.SearchId).NotEqual(Guid.Empty).WithMessage(
				"Please provide a valid Search-Guid!");

			// An Amount of zero passes, and only negative values fail.
			RuleFor(model => model.Amount).GreaterThanOrEqualTo(0);

			// Zero is excluded by this When, so the combined rule is Offset >= 0.
			When(model => (model.Offset != 0), () =>
			{
				RuleFor(model => model.Offset).GreaterThan(0);
			});

		}

		#endregion
	}
}
