/*
 * Width and height of an index mask element, both held as integers.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public interface IElementSize
  {
    int Width { get; set; }
    int Height { get; set; }
  }
}
