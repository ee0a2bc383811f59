/*
 * Adds an optional underlying value type, which may be null.
 */
namespace Prinemex.WebService.Attributes
{
    public interface IWSAttribute2 : IWSAttribute
    {
        WSValueType? UnderlyingType { get; set; }
    }
}
