/*
 * Plain X and Y coordinates placing a mask element.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    public class ElementPosition : IElementPosition
    {
        public int X { get; set; }

        public int Y { get; set; }
    }
}
