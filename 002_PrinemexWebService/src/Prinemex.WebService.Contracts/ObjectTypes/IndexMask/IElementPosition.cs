/*
 * X and Y integer coordinates of an index mask element.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public interface IElementPosition
  {
    int X { get; set; }
    int Y { get; set; }
  }
}
