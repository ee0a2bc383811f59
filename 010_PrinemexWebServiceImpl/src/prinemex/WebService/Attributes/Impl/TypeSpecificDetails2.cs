/*
 * Adds a long id, which the inherited MemberwiseClone copies too.
 */
namespace Prinemex.WebService.Attributes.Impl
{
    public class TypeSpecificDetails2 : TypeSpecificDetails, ITypeSpecificDetails2
    {
        public long AttributeId { get; set; }
    }
}
