using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Objects.Impl
{
  /// <summary>
  /// <para>Has to be implemented by each parameter class that should be used in the web service.</para>
  /// </summary>
  [DataContract]
  public class WSObjectParameter : IWSObjectParameter
  {
    public WSObjectParameter()
    {
      // Starts empty so new objects never hold null; deserialization skips constructors, so Values
      // can still arrive null.
      Values = new Collection<string>();
    }

    [DataMember]
    public WSAttributeFlags AttributeFlags { get; set; }

    [DataMember]
    public Collection<string> Values { get; set; }
  }
}
