using FluentValidation.Validators;
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Validation.DTO.Impl
{
	/// <summary>
	/// A validator for enum-typed properties. The enum validator checks whether the 
	/// value of the given property is valid within it's enumeration.
	/// </summary>
	public class EnumValidator<T> : PropertyValidator where T : struct
	{
		#region [ ctor ]

		/// <summary>
		/// Initializes a new instance of the <c>EnumValidator</c> class.
		/// </summary>
		public EnumValidator()
		{

		}

		#endregion

		#region [ PropertyValidator implementation ]
		/// <summary>
		/// Returns the message used, when the value is not valid within it's enumeration.
		/// </summary>
		protected override string GetDefaultMessageTemplate()
		{
			// FluentValidation replaces {PropertyName} with the name of the failing property.
			return "Property {PropertyName} is not a valid enum value.";
		}

		/// <summary>
		/// Determines whether the value of the specified property is valid within it's
		/// enumeration.
		/// </summary>
		/// <param name="context">The validator context, which holds the property, which 
		/// should be validated.</param>
		/// <returns>Returns <code>true</code>, if the property, represented within the 
		/// context is valid, otherwise <code>false</code>.</returns>
		protected override bool IsValid(PropertyValidatorContext context)
		{
			// T is constrained only to struct, so a non-enum struct can get here. Every value then
			// fails validation rather than throwing.
			if (!typeof(T).IsEnum) {
				return false;
			}

			// The boxed property value is checked against the enum type T.
			return EnumTools.IsDefined(typeof(T), context.PropertyValue);
		}

		#endregion
	}
}
