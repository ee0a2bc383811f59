using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;

namespace Prinemex.WebService.WebAPI.Binary
{
    /// <summary>
    /// Provides helpers to be used while implementing web api downloads.
    /// </summary>
    /// <example>http://aspnetwebstack.codeplex.com/discussions/391818</example>
    public static class WebApiDownloadHelper
    {
        /// <summary>
        /// The ContentDisposition header name.
        /// </summary>
        private const string CONTENT_DISPOSITION_HEADER_NAME = "Content-Disposition";

        /// <summary>
        /// Creates a response for a given input stream.
        /// </summary>
        /// <param name="request">The http request message.</param>
        /// <param name="stream">The input stream to put in the http repsonse message.</param>
        /// <param name="fileName">The file name to write into the http response message.</param>
        /// <param name="fileSize">The fileSize to write into the http response heade.</param>
        /// <returns>The http response message with the stream as content.</returns>
        public static HttpResponseMessage CreateDownloadResponse(HttpRequestMessage request, Stream stream, string fileName, long? fileSize)
        {
            // The response owns the stream from here on: StreamContent reads it only when the
            // response is sent, so the caller must not dispose or reuse it after this call.
            var response = request.CreateResponse();
            response.Content = new StreamContent(stream);
            response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                                                              {
                                                                  FileName = fileName,
                                                                  Size = fileSize
                                                              };

            // HttpContext.Current is null outside an ASP.NET request thread, for example under
            // self-hosting. The browser-specific filename rewrite is then skipped and the typed
            // header stays as set above.
            var context = HttpContext.Current;

            if (context != null)
            {
                if (context.Request != null)
                {
                    TryAdjustBrowserSpecificContentDispositionFilename(response, context.Request.Browser, fileName);
                }
            }

            // Content-Length is set only when the size is known. Otherwise the length is left to
            // StreamContent.
            if (fileSize.HasValue)
            {
                response.Content.Headers.ContentLength = fileSize.Value;
            }

            return response;
        }

        /// <summary>
        /// Tries to adjust the content disposition header for specific browser versions that need it.
        /// Especially for IE11.
        /// </summary>
        /// <param name="response">The http response message.</param>
        /// <param name="httpBrowserCapabilities">The http browser capabilities.</param>
        /// <param name="fileName">The filename to adjust for.</param>
        private static void TryAdjustBrowserSpecificContentDispositionFilename(HttpResponseMessage response, HttpBrowserCapabilities httpBrowserCapabilities, string fileName)
        {
            // A missing response is an error, but missing browser capabilities or an empty browser
            // name just leave the header unchanged.
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }

            if (httpBrowserCapabilities == null)
            {
                return;
            }

            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            if (string.IsNullOrEmpty(httpBrowserCapabilities.Browser))
            {
                return;
            }

            // Only Internet Explorer 11 gets the rewritten, percent-encoded filename.
            if (httpBrowserCapabilities.Browser.ToLower() == "internetexplorer" && httpBrowserCapabilities.MajorVersion == 11)
            {
                // For reference http://stackoverflow.com/questions/23008440/cannot-open-excel-from-ie11-downloaded-from-asp-net-server
                // tell the browser to not cache the file.
                var headerValues = response.Content.Headers.GetValues(CONTENT_DISPOSITION_HEADER_NAME);
                if (headerValues == null)
                {
                    return;
                }

                // The header is rewritten only when it holds exactly one value. Any other count
                // leaves it as is.
                var contentDisposition = new List<string>(headerValues);
                if (contentDisposition.Count == 1)
                {
                    string disposition = contentDisposition[0];
                    // The code cuts "filename=..." up to and including the following "; " and
                    // inserts a quoted, URL-encoded name at the same place. Example: "attachment;
                    // filename=a.txt; size=5" has posFilename 12 and endOfFilename 26, so
                    // removeLength is 16. That leaves "attachment; size=5", and the insert yields
                    // "attachment;  filename="a.txt"; size=5". Without a later ";", everything
                    // from "filename" to the end is removed.
                    int posFilename = disposition.IndexOf("filename");
                    int endOfFilename = disposition.IndexOf(";", posFilename);
                    int removeLength = endOfFilename < 0 ? disposition.Length - posFilename : endOfFilename - posFilename + 2;
                    disposition = disposition.Remove(posFilename, removeLength);
                    // UrlEncode writes spaces as "+", which would stay literal in the saved name,
                    // so they become "%20". Example: "my file.xlsx" becomes "my%20file.xlsx".
                    disposition = disposition.Insert(posFilename, string.Format(" filename=\"{0}\"; ", HttpUtility.UrlEncode(fileName).Replace("+", "%20")));
                    // The typed ContentDisposition is dropped and the raw string is added, so the
                    // encoded name is sent exactly as built.
                    response.Content.Headers.Remove(CONTENT_DISPOSITION_HEADER_NAME);
                    response.Content.Headers.Add(CONTENT_DISPOSITION_HEADER_NAME, disposition);
                }
            }
        }

        /// <summary>
        /// Creates a response for a given input stream.
        /// </summary>
        /// <param name="request">The http request message.</param>
        /// <param name="stream">The input stream to put in the http repsonse message.</param>
        /// <param name="fileName">The file name to write into the http response message.</param>
        /// <param name="fileSize">The fileSize to write into the http response heade.</param>
        /// <param name="directContent">Indicates wheter the response content disposition should contain a filename and can be directly downloaded from a browser or not.  No filename is needed and it should not be directly downloaded when doing files from another backend string such as prinemexClientMFF.</param>
        /// <returns>The http response message with the stream as content.</returns>
        public static HttpResponseMessage CreateDownloadResponse(HttpRequestMessage request, Stream stream, string fileName, long? fileSize, bool? directContent)
        {
            // The source is copied in 10000-byte reads until fileSize bytes are written or the
            // source ends. A null fileSize becomes long.MaxValue, which means read to the end.
            var response = request.CreateResponse();
            response.Content = new PushStreamContent(async (outputStream, httpContent, transportContext) =>
            {
                try
                {
                    int chunkSize = 10000;
                    byte[] buffer = new byte[chunkSize];
                    long dataToRead = fileSize ?? long.MaxValue;
                    int bytesRead = 0;
                    while (dataToRead > 0)
                    {
                        bytesRead = await stream.ReadAsync(buffer, 0, chunkSize);
                        if (bytesRead == 0)
                        {
                            break;
                        }

                        await outputStream.WriteAsync(buffer, 0, bytesRead);
                        buffer = new byte[chunkSize];
                        dataToRead -= bytesRead;
                    }
                }
                finally
                {
                    // Closing outputStream is what ends a PushStreamContent response. The source
                    // stream is disposed here too, also when reading or writing throws.
                    if (stream != null)
                    {
                        stream.Dispose();
                    }

                    if (outputStream != null)
                    {
                        outputStream.Dispose();
                    }
                }
            }, new MediaTypeHeaderValue("application/octet-stream"));

            // A null or false directContent sends no Content-Disposition, so no filename reaches
            // the client.
            if (directContent == true)
            {
                response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                {
                    FileName = fileName,
                    Size = fileSize
                };

                var context = HttpContext.Current;

                if (context != null)
                {
                    if (context.Request != null)
                    {
                        TryAdjustBrowserSpecificContentDispositionFilename(response, context.Request.Browser, fileName);
                    }
                }
            }

            if (fileSize.HasValue)
            {
                response.Content.Headers.ContentLength = fileSize.Value;
            }

            return response;
        }

        /// <summary>
        /// Creates a response for a given input stream.
        /// </summary>
        /// <param name="request">The http request message.</param>
        /// <param name="fileStream">The input stream, which is put in the http repsonse message.</param>
        /// <param name="fileName">The filename, which is written into the http response message.</param>
        /// <returns>The http response message with the fileStream as content.</returns>
        public static HttpResponseMessage CreateDownloadResponseNonChunked(HttpRequestMessage request, Stream fileStream, string fileName)
        {
            // No size is passed here. Content-Length is left to StreamContent, which can compute
            // it only for a seekable stream.
            var response = request.CreateResponse();
            response.Content = new StreamContent(fileStream);
            response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                                                                {
                                                                    FileName = fileName
                                                                };

            var context = HttpContext.Current;

            if (context != null)
            {
                if (context.Request != null)
                {
                    TryAdjustBrowserSpecificContentDispositionFilename(response, context.Request.Browser, fileName);
                }
            }

            return response;
        }
    }
}
