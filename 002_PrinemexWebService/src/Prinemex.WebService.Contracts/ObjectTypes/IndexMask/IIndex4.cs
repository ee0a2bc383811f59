/*
 * Adds the numeric attribute id to the index description.
 */
namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public interface IIndex4 : IIndex3
  {
    long AttributeId { get; set; }
  }
}
