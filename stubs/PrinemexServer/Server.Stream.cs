// Stand-in for the Prinemex server's COM interop library PRINEMEXLib (in-memory server):
// the content stream of a document (WMStream / IWMStream).
using System;
using System.IO;

namespace PRINEMEXLib.Server
{
    /// <summary>
    /// Reads the document's content in chunks (an empty chunk at the end), or writes it: Flush and Close hand the
    /// written bytes to the object's lock, and Save makes them the content.
    /// </summary>
    internal sealed class StreamImpl : WMStream
    {
        private readonly Session session;
        private readonly FsNode node;
        private readonly bool write;
        private MemoryStream buffer;

        public StreamImpl(Session session, FsNode node, bool write)
        {
            this.session = session;
            this.node = node;
            this.write = write;
            byte[] content = node.VisibleContent(session.User.Id);
            this.buffer = new MemoryStream();
            this.buffer.Write(content, 0, content.Length);
            this.buffer.Position = 0;
        }

        public long GetPosition()
        {
            return this.session.Run(() => this.Open().Position);
        }

        public object Read(int count)
        {
            return this.session.Run<object>(() =>
            {
                MemoryStream stream = this.Open();
                var chunk = new byte[Math.Max(0, Math.Min(count, (int)(stream.Length - stream.Position)))];
                int read = stream.Read(chunk, 0, chunk.Length);
                if (read < chunk.Length)
                {
                    Array.Resize(ref chunk, read);
                }

                return chunk;
            });
        }

        public void Write(byte[] data, int count)
        {
            this.session.Run(() =>
            {
                this.RequireWrite();
                if (data != null && count > 0)
                {
                    this.Open().Write(data, 0, Math.Min(count, data.Length));
                }
            });
        }

        public void SetSize(long size)
        {
            this.session.Run(() =>
            {
                this.RequireWrite();
                MemoryStream stream = this.Open();
                stream.SetLength(size);
                if (stream.Position > size)
                {
                    stream.Position = size;
                }
            });
        }

        public void Flush()
        {
            this.session.Run(() =>
            {
                if (this.write)
                {
                    this.Hand();
                }
            });
        }

        public void Close()
        {
            this.session.Run(() =>
            {
                if (this.buffer != null && this.write)
                {
                    this.Hand();
                }

                this.buffer = null;
            });
        }

        private void Hand()
        {
            if (this.node.Deleted)
            {
                throw Errors.Com(Errors.NoObjects, "Object was deleted.");
            }

            if (!this.node.IsOwnedBy(this.session.User.Id))
            {
                throw Errors.Com(Errors.ComponentNotLocked, "The object '" + this.node.Path + "' is no longer locked; the stream cannot be written.");
            }

            this.node.Lock.PendingContent = this.Open().ToArray();
        }

        private void RequireWrite()
        {
            if (!this.write)
            {
                throw Errors.Com(Errors.AccessDenied, "The stream was opened for reading.");
            }
        }

        private MemoryStream Open()
        {
            if (this.buffer == null)
            {
                throw Errors.Com(Errors.Unknown, "The stream is closed.");
            }

            return this.buffer;
        }
    }
}
