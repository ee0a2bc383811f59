using FluentValidation;
using Prinemex.WebService.Validation.DTO.Impl;
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.ObjectTypes.DTO.Impl
{
	/// <summary>
	/// Defines the validation rules for <code>GetObjectTypeDTO</code> objects.
	/// </summary>
	public class GetObjectTypeDTOValidator : Prinemex.WebService.Validation.DTO.Impl.BaseValidator<GetObjectTypeDTO>
	{
		#region [ ctor ]

		/// <summary>
		/// Initializes a new instance of the <code>GetObjectTypeDTOValidator</code> class.<br />
		/// Implements validation rules by using a fluency syntax.
		/// </summary>
		public GetObjectTypeDTOValidator(
			IValidator<Prinemex.WebService.Common.DTO.IdNameIdentityDTO> identityValidator)
		{
			// A null Item fails here. The identity validator checks Item only when one is present.
			RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);

			// AttributeFlags must be a value that EnumValidator accepts for its enum type.
			RuleFor(model => model.AttributeFlags).IsValidInEnum();
		}

		#endregion
	}
}
