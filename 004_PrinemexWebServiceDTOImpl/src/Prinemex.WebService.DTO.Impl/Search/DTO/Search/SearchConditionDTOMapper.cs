using AutoMapper;

namespace Prinemex.WebService.Search.DTO.Impl
{
	/// <summary>
	/// Converts a <code>SearchBaseConditionDTO</code> object to an object of type
	/// <code>ISearchCondition</code>.
	/// </summary>
	internal class SearchConditionDTOMapper : ITypeConverter<SearchConditionDTO, ISearchCondition>
	{
		#region [ ITypeConverter<SearchBaseConditionDTO,ISearchCondition> implementation ]

		/// <summary>
		/// Maps the data from the <code>SearchBaseConditionDTO</code> object to the newly created <code>ISearchCondition</code> model.
		/// </summary>
		/// <param name="context">The references to the <code>SearchBaseConditionDTO</code> object.</param>
		/// <returns>The mapped <code>ISearchCondition<code> model.</returns>
		public ISearchCondition Convert(SearchConditionDTO source, ISearchCondition destination, ResolutionContext context)
		{
			if (context != null) {
				var searchConditionDTO = source as SearchConditionDTO;
				if (searchConditionDTO != null) {
					// Delegates to the registered map for ISearchCondition2 and returns the result
					// as ISearchCondition. destination is not used.
					return context.Mapper.Map<ISearchCondition2>(searchConditionDTO);
				}
			}

			// Reached for a null context or a null source.
			return null;
		}

		#endregion
	}
}
