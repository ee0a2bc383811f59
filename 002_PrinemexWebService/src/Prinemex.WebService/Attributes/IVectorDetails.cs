/*
 * Cloneable vector-attribute details with an optional, nullable limit on entries.
 */
using System;

namespace Prinemex.WebService.Attributes
{
    public interface IVectorDetails : ICloneable
    {
        Int32? EntriesLimit { get; set; }
    }
}
