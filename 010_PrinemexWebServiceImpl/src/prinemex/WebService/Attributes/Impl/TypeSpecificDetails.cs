/*
 * Holds a single boolean flag and returns shallow copies through ICloneable.
 */
namespace Prinemex.WebService.Attributes.Impl
{
    using System;

    public class TypeSpecificDetails : ITypeSpecificDetails, ICloneable
    {
        public bool OnceEditable { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
