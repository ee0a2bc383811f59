using FluentValidation;

namespace Prinemex.WebService.Validation.DTO.Impl
{
	/// <summary>
	/// The base validator for all REST-API <c>DTO</c> models. Each class which 
	/// intends to perform validtion of REST-API <c>DTO</c> classes need to be 
	/// derived from this class.
	/// </summary>
	public abstract class BaseValidator<T> : AbstractValidator<T>
	{
		#region [ ctor ]

		/// <summary>
		/// Protected and empty, so derived validators must add all rules in their own constructors.
		/// </summary>
		protected BaseValidator()
		{
		}

		#endregion
	}
}
