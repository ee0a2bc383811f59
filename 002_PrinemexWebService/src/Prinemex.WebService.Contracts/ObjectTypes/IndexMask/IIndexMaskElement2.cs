/*
 * Adds a view-info id and raw integer style values.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
	public interface IIndexMaskElement2 : IIndexMaskElement
	{
		long ViewInfoId { get; set; }

		int RawStyle { get; set; }
		int RawExStyle { get; set; }
  }
}
