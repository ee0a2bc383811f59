/*
 * Extension contract that maps a document ID to an open file stream or a file-system path.
 */
using System.IO;

namespace Prinemex.WebService.Extensions
{
    public interface IPrinemexObjectsProviderServiceExtension : IServiceExtension
    {
        FileStream GetStream(long docID);
        string GetFileSystemPath(long docID);
    }
}
