using System.Runtime.Serialization;

using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.ObjectTypes.IndexMask.Impl
{
    [DataContract()]
    public class Index2 : Index, IIndex2
    {
        private WSValueType? underlyingType;

        /// <summary>
        /// Gets or sets the underlying type of the index if it is a specific type.
        /// </summary>
        /// <value>The type of the underlying.</value>
        [DataMember()]
        public WSValueType? UnderlyingType
        {
            get { return this.underlyingType; }
            // Only a non-null type normalizes DefaultValue; setting null keeps it as it is.
            // Whichever of Type and UnderlyingType is set last decides the normalization.
            set
            {
                this.underlyingType = value;

                if (this.underlyingType.HasValue)
                {
                    this.AdjustDefaultValueByType(this.underlyingType.Value);
                }
            }
        }
    }
}
