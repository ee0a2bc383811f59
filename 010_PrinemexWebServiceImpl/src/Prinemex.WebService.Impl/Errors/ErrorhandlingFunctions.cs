using System;
using System.Runtime.Caching;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Errors.Impl
{
    /// <summary>
    /// Keeps the last error of an operation on an object (e.g. a download, whose stream can't carry an error)
    /// so that the caller can fetch it afterwards by the object's identity. The errors are kept for
    /// <see cref="RetentionTime"/>, shared by all instances.
    /// </summary>
    public class ErrorhandlingFunctions
    {
        /// <summary>
        /// How long a saved error can be fetched.
        /// </summary>
        public static readonly TimeSpan RetentionTime = TimeSpan.FromMinutes(30);

        private const string KeyPrefix = "##ObjectError##";

        private static readonly MemoryCache SavedErrors = new MemoryCache("Prinemex.WebService.Errors");

        private readonly IWebServiceErrorFactory webServiceErrorFactory;

        /// <summary>
        /// Initializes an instance that words the errors by a <see cref="WebServiceErrorFactory"/>.
        /// </summary>
        public ErrorhandlingFunctions()
            : this(new WebServiceErrorFactory())
        {
        }

        /// <summary>
        /// Initializes an instance.
        /// </summary>
        /// <param name="webServiceErrorFactory">the factory that words the errors</param>
        public ErrorhandlingFunctions(IWebServiceErrorFactory webServiceErrorFactory)
        {
            if (webServiceErrorFactory == null)
            {
                throw new ArgumentNullException("webServiceErrorFactory");
            }

            this.webServiceErrorFactory = webServiceErrorFactory;
        }

        /// <summary>
        /// Saves the error of the exception for the object; it replaces an error saved before for the object.
        /// </summary>
        /// <param name="objectIdentity">the object the operation was on</param>
        /// <param name="exception">the exception of the operation</param>
        public void SaveError(IWSObjectIdentity objectIdentity, Exception exception)
        {
            if (objectIdentity == null)
            {
                throw new ArgumentNullException("objectIdentity");
            }

            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            IError error = this.webServiceErrorFactory.Convert(this.webServiceErrorFactory.CreateWebServiceError(exception, objectIdentity));

            var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.Add(RetentionTime) };
            foreach (string key in GetKeys(objectIdentity))
            {
                SavedErrors.Set(key, error, policy);
            }
        }

        /// <summary>
        /// Gets the error saved last for the object.
        /// </summary>
        /// <param name="objectIdentity">the object</param>
        /// <returns>the error, or null if none was saved for the object (or it has expired)</returns>
        public IError GetError(IWSObjectIdentity objectIdentity)
        {
            if (objectIdentity == null)
            {
                throw new ArgumentNullException("objectIdentity");
            }

            foreach (string key in GetKeys(objectIdentity))
            {
                var error = SavedErrors.Get(key) as IError;
                if (error != null)
                {
                    return error;
                }
            }

            return null;
        }

        /// <summary>
        /// The keys an object is found by: its id and its path (the caller may name it by either).
        /// </summary>
        private static string[] GetKeys(IWSObjectIdentity objectIdentity)
        {
            string idKey = objectIdentity.Id > 0 ? string.Format("{0}{1}#{2}", KeyPrefix, objectIdentity.Entity, objectIdentity.Id) : null;

            string path = objectIdentity.LocationComplete;
            string pathKey = !string.IsNullOrEmpty(path) ? string.Format("{0}{1}#{2}", KeyPrefix, objectIdentity.Entity, path.ToLowerInvariant()) : null;

            if (idKey != null && pathKey != null)
            {
                return new[] { idKey, pathKey };
            }

            if (idKey != null)
            {
                return new[] { idKey };
            }

            return pathKey != null ? new[] { pathKey } : new string[0];
        }
    }
}
