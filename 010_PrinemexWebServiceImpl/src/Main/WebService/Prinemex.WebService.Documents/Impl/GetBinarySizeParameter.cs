/*
 * Reuses ItemParameter unchanged as a DataContract request for a document's binary size.
 */
using System.Runtime.Serialization;

using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Documents.Impl
{
    [DataContract]
    public class GetBinarySizeParameter : ItemParameter, Documents.IGetBinarySizeParameter
    {
    }
}
