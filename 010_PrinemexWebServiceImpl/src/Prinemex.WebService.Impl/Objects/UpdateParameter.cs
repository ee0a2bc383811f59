/*
 * A data contract for one update request: Item carries the object with its new attributes and
 * optional object type, and ResponseDetails sets how much the response reports.
 */
using System.Runtime.Serialization;
using Prinemex.WebService.Common;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Objects.Impl
{
  [DataContract]
  public class UpdateParameter : IUpdateParameter
  {
    public UpdateParameter() 
    {
    }

    #region Public properties

    /// <summary>
    /// Prinemex object.
    /// </summary>
    [DataMember]
    public IWSObject Item { get; set; }

    [DataMember]
    public ResponseDetailsType ResponseDetails { get; set; }

    #endregion
  }
}
