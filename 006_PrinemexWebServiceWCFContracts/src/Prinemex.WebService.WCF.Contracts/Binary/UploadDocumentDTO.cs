/*
 * Upload request carrying its flags as a header and the file content as the body stream. Disposing
 * the request closes that stream.
 */
using System;
using System.IO;
using System.ServiceModel;
using Prinemex.WebService.Documents;

namespace Prinemex.WebService.WCF.Contracts.Binary
{
    [MessageContract(WrapperNamespace = "www.windream.com")]
    public class UploadDocumentDTO : ItemContainerDTO, IDisposable
    {
        [MessageHeader(MustUnderstand = true)]
        public UploadFlags Flags { get; set; }

        [MessageBodyMember(Order = 1)]
        public Stream Stream { get; set; }

        /// <summary>
        /// Releases all resources used by this <see cref="T:System.Object"/>.
        /// </summary>
        public void Dispose()
        {
            // Clearing the reference after closing makes a second Dispose call do nothing.
            if (Stream != null)
            {
                Stream.Close();
                Stream = null;
            }
        }
    }
}
