/*
 * Copies .NET stream content into a Prinemex object or stream, and returns an object's content as
 * a Stream.
 */
using System.IO;
using PRINEMEXLib;

namespace Prinemex.WebService.Common.Impl
{
    public interface IPrinemexStreamProvider
    {
        void WriteStreamIntoObject(Stream stream, IWMObject7 prinemexObject);

        void WriteStreamIntoStream(Stream stream, WMStream prinemexStream);

        Stream GetPrinemexStream(IWMObject2 prinemexObject);
    }
}
