using System;
using System.IO;
using Prinemex.WebService.Binary.Impl;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// Copies caller streams into the binary stream of a Prinemex object and wraps objects as .NET
    /// streams.
    /// </summary>
    public class FileDataHandling:IPrinemexStreamProvider
    {
        /// <summary>
        /// Number of bytes read from the source per pass.
        /// </summary>
        private const int STREAM_BUFFER_SIZE = 4096;

        private const string BINARY_OBJECT_STREAM_NAME = "BinaryObject";

        /// <summary>
        /// Writes the stream data directly into the object store
        /// </summary>
        /// <param name="stream">The stream to be written</param>
        /// <param name="prinemexObject">The object the stream should be written to</param>
        public void WriteStreamIntoObject(Stream stream, PRINEMEXLib.IWMObject7 prinemexObject)
        {
            if (stream == null)
                throw new ArgumentNullException("streamData");

            if (prinemexObject == null)
                throw new ArgumentNullException("prinemexObject");

            // The same flags are used to lock and, in the finally, to test the lock, so they must
            // stay identical.
            int flags = (int)PRINEMEXLib.WMObjectLockFor.WMLockForEdit;

                    
            // The finally runs whether the write or the save succeeds or throws; unlock is only
            // called while IsLockedFor reports the edit lock.
            try
            {
                //Lock the object for editing
                prinemexObject.LockFor(flags);

                //open the binary object stream of the object
                PRINEMEXLib.WMStream prinemexStream = prinemexObject.OpenStream(BINARY_OBJECT_STREAM_NAME, PRINEMEXLib.WMObjectStreamOpenMode.WMStreamModeReadWrite);

                //Write the data into the prinemex stream
                WriteStreamIntoStream(stream, prinemexStream);

                // Saved only after WriteStreamIntoStream has flushed and closed the binary stream,
                // so the save sees the complete data.
                prinemexObject.Save();
            }
            finally
            {
                if (prinemexObject != null && prinemexObject.IsLockedFor(true, flags) == true)
                    prinemexObject.unlock();
            }
        }


        /// <summary>
        /// Writes the stream data into a prinemex object
        /// </summary>
        /// <param name="stream">The stream to be written</param>
        /// <param name="prinemexStream">The prinemex object to receive the stream data</param>
        public void WriteStreamIntoStream(Stream stream, PRINEMEXLib.WMStream prinemexStream)
        {

            //Reset the size of the prinemexStream
            prinemexStream.SetSize(0);

            //Write the data into the prinemex stream
            WriteStreamIntoPrinemexStream(stream, prinemexStream);

            //Flush the written bytes
            prinemexStream.Flush();

            //Close the prinemex stream
            prinemexStream.Close();
        }
        /// <summary>
        /// Get the prinemex stream from the prinemex object
        /// </summary>
        /// <param name="prinemexObject"></param>
        /// <returns></returns>
        public Stream GetPrinemexStream(PRINEMEXLib.IWMObject2 prinemexObject)
        {
                        
            // A new wrapper is created on every call.
            return new PrinemexStream(prinemexObject);        
        }
        /// <summary>
        /// Overwrites the source stream into the prinemex stream
        /// </summary>
        /// <param name="stream">The stream to be copied</param>
        /// <param name="prinemexStream">The stream to receive the copied data</param>
        private void WriteStreamIntoPrinemexStream(Stream stream, PRINEMEXLib.WMStream prinemexStream)
        {

            // Copying starts at the source stream's current position; the source is neither
            // rewound nor closed here. Truncation to zero happens before this copy, so shorter new
            // data leaves no trailing old bytes.
            byte[] b = new byte[STREAM_BUFFER_SIZE];

            int pos = 0;

            // The read returns a byte count, not a position, and only that many bytes are written.
            // A 10000-byte source is written as 4096, 4096 and 1808 bytes. An empty source writes
            // nothing and leaves the object's stream at size zero.
            while ((pos = stream.Read(b, 0, b.Length)) > 0)
            {
                prinemexStream.Write(b, pos);
            }
        }
    }
}
