using FluentValidation;

namespace Prinemex.WebService.Validation.DTO.Impl
{
	/// <summary>
	/// Several extension methods for the <c>FluentValidation</c> framework.
	/// </summary>
	public static class FluentValidationExtensions
	{
		/// <summary>
		/// Determines whether the value of the given <c>enum</c>-typed property is valid.
		/// </summary>
		/// <param name="ruleBuilder">An instance of <code>IRuleBuilder&lt;T, TProperty&gt;</code>,
		/// which is used to set up the validation rule.</param>
		/// <returns>An instance which can be used for additional rule setup - like
		/// <code>WithMessage()</code>.</returns>
		public static IRuleBuilderOptions<T, TProperty> IsValidInEnum<T, TProperty>(
			this IRuleBuilder<T, TProperty> ruleBuilder) where TProperty : struct
		{
			// Each rule gets its own EnumValidator instance. Nullable enum properties cannot use
			// this, because the struct constraint excludes Nullable<T>.
			return (ruleBuilder.SetValidator(new EnumValidator<TProperty>()));
		}
	}
}
