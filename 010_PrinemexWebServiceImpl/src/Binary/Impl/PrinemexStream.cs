using System;
using System.IO;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Binary.Impl
{
  /// <summary>
  /// Forward-only, read-only stream over a document's "BinaryObject" stream. Seek, SetLength, Write
  /// and setting Position throw. Length is 0, so readers must read until Read returns 0.
  /// </summary>
  public class PrinemexStream : Stream
  {
    private PRINEMEXLib.IWMObject2 wdDoc;
    private PRINEMEXLib.IWMStream stream;
    /// <summary>
    /// Initializes a new instance of the <see cref="PrinemexStream"/> class.
    /// </summary>
    /// <param name="wdDoc">The wd document.</param>
    public PrinemexStream(PRINEMEXLib.IWMObject2 wdDoc)
    {
      this.wdDoc = wdDoc;
      // The underlying stream is opened here, so failures surface from the constructor.
      this.stream = wdDoc.OpenStream(
              "BinaryObject", PRINEMEXLib.WMObjectStreamOpenMode.WM_STREAM_READ);
    }

    /// <summary>
    /// Clears all buffers for this stream and causes any buffered data to be written to the underlying device.
    /// </summary>
    public override void Flush()
    {
    }

    /// <summary>
    /// Gets or sets the position.
    /// </summary>
    /// <value>
    /// The position.
    /// </value>
    public override long Position
    {
      // Valid only until Read has returned 0, because the underlying stream is released then.
      get { return stream.GetPosition(); }
      set { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
    /// </summary>
    /// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the bytes read from the current source.</param>
    /// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read from the current stream.</param>
    /// <param name="count">The maximum number of bytes to be read from the current stream.</param>
    /// <returns>
    /// The total number of bytes read into the buffer. This can be less than the number of bytes requested if that many bytes are not currently available, or zero (0) if the end of the stream has been reached.
    /// </returns>
    public override int Read(byte[] buffer, int offset, int count)
    {
      int returnValue = 0;

      // Returns early so a zero-byte request is not mistaken for end of stream, which would close
      // the underlying stream.
      if (count == 0)
      {
        return returnValue;
      }

      // The result is copied whole into buffer at offset, so it must be no longer than count.
      var streamContent = (byte[])this.stream.Read(count);

      if (streamContent != null && streamContent.Length > 0)
      {
        Array.Copy(streamContent, 0, buffer, offset, streamContent.Length);
        returnValue = streamContent.Length;
      }
      else
      {
        // A null or empty read marks the end: the underlying stream is closed and both references
        // dropped, so Read must not be called again after it returned 0.
        stream.Close();
        wdDoc = null;
        stream = null;
      }
      return returnValue;
    }

    /// <summary>
    /// Sets the position within the current stream.
    /// </summary>
    /// <param name="offset">A byte offset relative to the <paramref name="origin" /> parameter.</param>
    /// <param name="origin">A value of type <see cref="T:System.IO.SeekOrigin" /> indicating the reference point used to obtain the new position.</param>
    /// <returns>
    /// The new position within the current stream.
    /// </returns>
    public override long Seek(long offset, SeekOrigin origin)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Sets the length of the current stream.
    /// </summary>
    /// <param name="value">The desired length of the current stream in bytes.</param>
    public override void SetLength(long value)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
    /// </summary>
    /// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
    /// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
    /// <param name="count">The number of bytes to be written to the current stream.</param>
    public override void Write(byte[] buffer, int offset, int count)
    {
      throw new NotSupportedException();
    }

    protected override void Dispose(bool disposing)
    {
      // The underlying stream is closed only by Read reaching the end, not by disposal.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Gets a value indicating whether the current stream supports reading.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance can read; otherwise, <c>false</c>.
    /// </value>
    public override bool CanRead
    {
      get { return true; }
    }

    /// <summary>
    /// Gets a value indicating whether the current stream supports seeking.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance can seek; otherwise, <c>false</c>.
    /// </value>
    public override bool CanSeek
    {
      get { return false; }
    }

    /// <summary>
    /// Gets a value indicating whether the current stream supports writing.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance can write; otherwise, <c>false</c>.
    /// </value>
    public override bool CanWrite
    {
      get { return false; }
    }

    /// <summary>
    /// When overridden in a derived class, gets the length in bytes of the stream.
    /// </summary>
    /// <value>
    /// A long value representing the length of the stream in bytes.
    /// </value>
    public override long Length
    {
      // The real size is not known here; ContentLength on the response containers carries it.
      get { return 0; }
    }
  }
}
