/*
 * Adds a 64-bit attribute ID to the type-specific details.
 */
using System;

namespace Prinemex.WebService.Attributes
{
    public interface ITypeSpecificDetails2 : ITypeSpecificDetails
    {
        Int64 AttributeId { get; set; }
    }
}
