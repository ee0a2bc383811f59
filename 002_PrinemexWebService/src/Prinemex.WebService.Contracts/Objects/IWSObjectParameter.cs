/*
 * Parameter for object operations carrying attribute flags and a list of string values.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Objects
{
	public interface IWSObjectParameter : IParameterBase
  {
    WSAttributeFlags AttributeFlags { get; set; }

    Collection<string> Values { get; set; }
  }
}
