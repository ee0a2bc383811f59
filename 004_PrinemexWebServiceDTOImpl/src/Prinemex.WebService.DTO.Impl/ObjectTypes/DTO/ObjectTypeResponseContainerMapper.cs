/*
 * Converts an internationalized item response container into an ObjectTypeResponseContainerDTO by
 * handing each part to the mapper carried in the AutoMapper resolution context. Error and Errors
 * are mapped only when they are non-null, so absent errors stay unset on the DTO. Item is always
 * mapped to an ObjectTypeResponseDTO, whether or not it is an ObjectType. A missing context or
 * source yields null instead of a DTO.
 */
using System.Collections.ObjectModel;
using AutoMapper;
using Prinemex.WebService.Errors.DTO;
using Prinemex.WebService.I18N;
using Prinemex.WebService.ObjectTypes.Impl;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.ObjectTypes.DTO.Impl
{
	/// <summary>
	/// Converts an <code>IItemResponseContainerI18N</code> object in an 
	/// <code>ObjectTypeResponseContainerDTO</code> object.
	/// </summary>
	internal class ObjectTypeResponseContainerMapper : ITypeConverter<IItemResponseContainerI18N,
		ObjectTypeResponseContainerDTO>
	{
		#region [ ITypeConverter<IItemResponseContainer,ObjectTypeResponseContainerDTO> implementation ]

		/// <summary>
		/// Maps the data from the <code>IItemResponseContainer</code> object to the newly
		/// created <code>ObjectTypeResponseContainerDTO</code> model.
		/// </summary>
		/// <param name="context">The references to the <code>IItemResponseContainer</code> 
		/// object.</param>
		/// <returns>The mapped <code>ObjectTypeResponseContainerDTO<code> model.
		/// </returns>
		public ObjectTypeResponseContainerDTO Convert(IItemResponseContainerI18N source, ObjectTypeResponseContainerDTO destination, ResolutionContext context)
		{
			// Without a context there is no mapper to delegate to, so the method falls through to
			// return null.
			if (context != null) {
				var objectTypeResponseContainer = source as IItemResponseContainerI18N;
				if (objectTypeResponseContainer != null) {
					var retValue = new ObjectTypeResponseContainerDTO();
					if (objectTypeResponseContainer.Error != null) {
						retValue.Error = context.Mapper.Map<ErrorResponseDTO>(
							objectTypeResponseContainer.Error);
					}

					if (objectTypeResponseContainer.Errors != null) {
						retValue.Errors = context.Mapper.Map<Collection<ErrorResponseDTO>>(
							objectTypeResponseContainer.Errors);
					}

					// When Item is not an ObjectType, including when it is null, the else branch
					// maps it as given.
					var objectType = objectTypeResponseContainer.Item as ObjectType;
					if (objectType != null) {
						retValue.Item = context.Mapper.Map<ObjectTypeResponseDTO>(objectType);
					} else {
						retValue.Item = context.Mapper.Map<ObjectTypeResponseDTO>(
							objectTypeResponseContainer.Item);
					}

					return retValue;
				}
			}

			// Reached when context or source is null.
			return null;
		}

		#endregion
	}
}
