using System;
using System.Runtime.Serialization;
using Prinemex.WebService;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Search.Impl
{
  /// <summary>
  /// Represents a sort condition
  /// </summary>
  [DataContract]
  public class SortCondition : ISortCondition
  {
    /// <summary>
    ///  Gets or sets the identifier of the attribute to sort
    /// </summary>
    [DataMember]
    public string Index { get; set; }

    /// <summary>
    /// Gets or sets the sort direction
    /// </summary>
    [DataMember]
    public SortDirection Direction { get; set; }
  }
}
