/*
 * An attribute as placed on an index mask: storage column, global and type-specific names, value
 * type, read-only and required flags, and default value; DisplayName is get-only.
 */
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  public interface IIndex
  {
    string Column { get; set; }
    string GlobalName { get; set; }
    string ObjectTypeSpecificName { get; set; }
    string DisplayName { get; }
    WSValueType Type { get; set; }
    bool IsReadOnly { get; set; }
    bool IsRequired { get; set; }
    object DefaultValue { get; set; }
  }
}
