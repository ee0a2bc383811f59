using System.Collections.Generic;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Binary.Impl
{
  /// <summary>
  /// Response container for zip response.
  /// </summary>
  public class ZipResponseContainer : IZipResponseContainer
  {
    #region IZipResponseContainer Members

    /// <summary>
    /// Gets or sets the length of the content.
    /// </summary>
    /// <value>
    /// The length of the content.
    /// </value>
    public long ContentLength { get; set; }

    public string Base64String { get; set; }

    #endregion

    #region IResponseContainer Members

    public IError Error { get; set; }
    public IList<IItemResponseContainer> Errors { get; set; }

    /// <summary>
    /// Determines whether [has errors].
    /// </summary>
    /// <returns>
    ///   <c>true</c> if [has errors]; otherwise, <c>false</c>.
    /// </returns>
    public bool HasErrors
    {
      get
      {
        // A null Errors list counts as no errors.
        return this.Error != null || (this.Errors != null && this.Errors.Count > 0);
      }
      // Assigned values are discarded; HasErrors always reflects Error and Errors.
      set
      {
      }
    }

    #endregion

    #region IBinaryResponseContainer Members

    public System.IO.Stream Stream { get; set; }

    #endregion
  }
}
