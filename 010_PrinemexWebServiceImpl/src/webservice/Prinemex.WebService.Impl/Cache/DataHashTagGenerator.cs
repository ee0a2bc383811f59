using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Prinemex.WebService.Caching.Impl
{
    /// <summary>
    /// Creates hash tags (used as ETags) from the MD5 hash of the data: the bytes of http contents, byte arrays
    /// and seekable streams, the UTF-8 bytes of strings, and the JSON form of any other object.
    /// Equal data gives equal tags, changed data a different tag.
    /// </summary>
    public class DataHashTagGenerator : IDataHashTagGenerator
    {
        /// <summary>
        /// Creates the hash tag of the content.
        /// </summary>
        /// <typeparam name="T">The type of the content.</typeparam>
        /// <param name="content">The content, e.g. the content of a http response.</param>
        /// <returns>The hash as a lower case hex string.</returns>
        public string CreateHash<T>(T content)
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(GetBytes(content));
                var builder = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }

        private static byte[] GetBytes(object content)
        {
            if (content == null)
            {
                return new byte[0];
            }

            var bytes = content as byte[];
            if (bytes != null)
            {
                return bytes;
            }

            var text = content as string;
            if (text != null)
            {
                return Encoding.UTF8.GetBytes(text);
            }

            var httpContent = content as HttpContent;
            if (httpContent != null)
            {
                // buffers the content (it stays readable for the response) without blocking on the request's synchronization context
                return Task.Run(() => httpContent.ReadAsByteArrayAsync()).GetAwaiter().GetResult();
            }

            var stream = content as Stream;
            if (stream != null && !stream.CanSeek)
            {
                // the data can not be read without consuming it: a tag that matches nothing
                return Guid.NewGuid().ToByteArray();
            }

            if (stream != null)
            {
                long position = stream.Position;
                try
                {
                    stream.Position = 0;
                    using (var copy = new MemoryStream())
                    {
                        stream.CopyTo(copy);
                        return copy.ToArray();
                    }
                }
                finally
                {
                    stream.Position = position;
                }
            }

            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(content, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
        }
    }
}
