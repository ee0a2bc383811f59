/*
 * Item parameter extended with the mask mode the index mask data is requested for.
 */
using Prinemex.WebService.Common;

namespace Prinemex.WebService.ObjectTypes.IndexMask
{
	public interface IIndexMaskDataParameter : IItemParameter
	{
		EIndexMaskModes IndexMaskMode { get; set; }
	}
}
