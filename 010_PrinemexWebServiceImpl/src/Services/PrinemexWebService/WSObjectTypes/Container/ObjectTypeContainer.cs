/*
 * Declares an object-type response container that adds nothing to its internationalized
 * item-container base.
 */
using Prinemex.WebService.I18N.Impl;
using Prinemex.WebService.ObjectTypes.Impl;

namespace Prinemex.WebService.ObjectTypes
{
  public class ObjectTypeResponseContainer : ItemResponseContainerI18N
  {
  }
}
