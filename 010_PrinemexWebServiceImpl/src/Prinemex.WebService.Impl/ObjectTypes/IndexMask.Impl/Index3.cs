/*
 * Adds vector and type-specific details, a maximum size, pre- and post-digit counts and an
 * always-modifiable flag to the index description.
 */
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    public class Index3 : Index2, IIndex3
    {
        #region IIndex3 Members

        public IVectorDetails VectorDetails { get; set; }

        public ITypeSpecificDetails TypeSpecificDetails { get; set; }

        public int? MaxSize { get; set; }

        public bool AlwaysModifiable { get; set; }

        public int? PreDigits { get; set; }

        public int? PostDigits { get; set; }
        #endregion
    }
}
