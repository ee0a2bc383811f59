/*
 * Cloneable per-type attribute details, holding only a once-editable flag.
 */
using System;

namespace Prinemex.WebService.Attributes
{
    public interface ITypeSpecificDetails : ICloneable
    {
        Boolean OnceEditable { get; set; }
    }
}
