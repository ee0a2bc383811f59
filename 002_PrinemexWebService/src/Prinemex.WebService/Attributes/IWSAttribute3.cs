/*
 * Adds the attribute category, vector and type-specific details, an always-modifiable flag, and an
 * optional size and pre- and post-digit counts, each of which may be null.
 */
using System;

namespace Prinemex.WebService.Attributes
{
    public interface IWSAttribute3 : IWSAttribute2
    {
        WSAttributeTypes AttributeType { get; set; }

        IVectorDetails VectorDetails { get; set; }

        ITypeSpecificDetails TypeSpecificDetails { get; set; }

        Int32? MaxSize { get; set; }

        Boolean AlwaysModifiable { get; set; }

        Int32? PreDigits { get; set; }

        Int32? PostDigits { get; set; }
    }
}
