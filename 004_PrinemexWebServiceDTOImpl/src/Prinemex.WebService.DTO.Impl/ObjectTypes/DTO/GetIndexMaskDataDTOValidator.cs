using FluentValidation;

namespace Prinemex.WebService.ObjectTypes.DTO.Impl
{
	/// <summary>
	/// Defines the validation rules for <code>GetIndexMaskDataDTO</code> objects.
	/// </summary>
	public class GetIndexMaskDataDTOValidator :
		Prinemex.WebService.Validation.DTO.Impl.BaseValidator<Prinemex.WebService.
		ObjectTypes.IndexMask.DTO.GetIndexMaskDataDTO>
	{
		/// <summary>
		/// Initializes a new instance of the <code>GetIndexMaskDataDTOValidator</code> class.<br />
		/// Implements validation rules by using a fluency syntax.
		/// </summary>
		public GetIndexMaskDataDTOValidator(
			IValidator<Prinemex.WebService.Common.DTO.IdNameIdentityDTO> identityValidator)
		{
			// NotNull is what rejects a missing Item, because FluentValidation runs the nested
			// identity validator only on a non-null Item.
			RuleFor(model => model.Item).NotNull().SetValidator(identityValidator);
		}
	}
}
