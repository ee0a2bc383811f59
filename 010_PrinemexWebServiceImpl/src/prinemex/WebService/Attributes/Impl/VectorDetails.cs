namespace Prinemex.WebService.Attributes.Impl
{
    using System;

    /// <summary>
    /// Enhält Details für vektor Attribute.
    /// </summary>
    public class VectorDetails : IVectorDetails, ICloneable
    {
        #region Properties

        /// <summary>
        /// Gets or sets entryslimit
        /// </summary>
        /// <value>
        /// Set or get entryslimit
        /// </value>
        public int? EntriesLimit { get; set; }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Erstellt ein neues Object, welches eine Kopie der aktuellen Instanz ist.
        /// </summary>
        /// <returns> Kopie von diesem object. </returns>
        public object Clone()
        {
            // A shallow copy suffices because the only state is a nullable int, so copy and
            // original share nothing mutable.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
