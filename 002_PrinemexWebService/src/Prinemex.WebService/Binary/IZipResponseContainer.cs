/*
 * Zip response with a content length, a base64 string property and a stream property for the
 * archive content.
 */
using System;
using System.IO;
using Prinemex.WebService.Common;
using Prinemex.WebService.Documents;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Binary
{
    public interface IZipResponseContainer : IResponseContainer
    {
        Int64 ContentLength { get; set; }

        String Base64String { get; set; }

        Stream Stream { get; set; }
    }
}
