/*
 * Extends the object-type detail parameter with a RightsFlags value.
 */
using Prinemex.WebService.Rights;

namespace Prinemex.WebService.ObjectTypes
{
  public interface IDetailObjectTypeParameter2 : IDetailObjectTypeParameter
  {
    RightsFlags RightsFlags { get; set; }
  }
}
