using System;
using FluentValidation;

namespace Prinemex.WebService.Search.DTO.Impl
{
	/// <summary>
	/// Defines the validation rules for <code>DisposeSearchDTO</code> objects.
	/// </summary>
	public class DisposeSearchDTOValidator : Prinemex.WebService.Validation.DTO.Impl.BaseValidator<DisposeSearchDTO>
	{
		/// <summary>
		/// Initializes a new instance of the <code>DisposeSearchDTOValidator</code> class.<br />
		/// Implements validation rules by using a fluent syntax.
		/// </summary>
		public DisposeSearchDTOValidator()
		{
			// A Guid defaults to Guid.Empty, so this rejects a ResultId that was never set.
			RuleFor(model => model.ResultId).NotEqual(Guid.Empty).WithMessage(
				"Please provide a valid Search-Guid!");
		}
	}
}
