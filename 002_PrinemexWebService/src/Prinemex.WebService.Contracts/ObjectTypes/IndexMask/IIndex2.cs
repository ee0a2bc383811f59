/*
 * Adds a nullable underlying value type to the index description.
 */
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public interface IIndex2 : IIndex
  {
    WSValueType? UnderlyingType { get; set; }
  }
}
