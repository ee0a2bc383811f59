/*
 * Plain integer width and height of a mask element.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    public class ElementSize : IElementSize
    {
        public int Height { get; set; }

        public int Width { get; set; }
    }
}
