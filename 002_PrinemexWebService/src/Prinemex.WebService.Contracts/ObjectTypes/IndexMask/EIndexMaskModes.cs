/*
 * Index mask modes; Search equals Searching (2) and None equals Default (0).
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
	public enum EIndexMaskModes
	{
		Default = 0,
		Indexing = 1,
		Searching = 2,
		WFC = 3,

		None = Default,
		Search = Searching
	}
}
