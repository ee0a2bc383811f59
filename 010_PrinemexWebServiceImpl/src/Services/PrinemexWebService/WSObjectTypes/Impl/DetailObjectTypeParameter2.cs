/*
 * Adds a serialized rights-flags member to the base object-type parameter.
 */
using System.Runtime.Serialization;

using Prinemex.WebService.Objects;
using Prinemex.WebService.Rights;

namespace Prinemex.WebService.ObjectTypes.Impl
{
  [DataContract]
  public class DetailObjectTypeParameter2 : DetailObjectTypeParameter, IDetailObjectTypeParameter2
  {

    [DataMember]
    public RightsFlags RightsFlags { get; set; }

  }
}
