namespace Prinemex.WebService.Connection.Impl
{
    /// <summary>
    /// Specifies how a object should retrieved from <see cref="ConnectionPool{T}"/>.
    /// </summary>
    public class ConnectionPoolRetrieveOptions
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [create new].
        /// </summary>
        /// <value><c>true</c> if [create new]; otherwise, <c>false</c>.</value>
        public bool CreateNew { get; set; }

        /// <summary>
        /// Gets or sets the LCID.
        /// </summary>
        /// <value>The LCID.</value>
        public int? LCID { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionPoolRetrieveOptions" /> class.
        /// </summary>
        public ConnectionPoolRetrieveOptions()
        {
            // By default a connection may be created. A null LCID means ConnectionPool.GetObject
            // accepts any LCID.
            this.CreateNew = true;
        }
    }
}
