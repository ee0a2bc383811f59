using System;

namespace Prinemex.WebService.WebAPI.Common
{
    /// <summary>
    /// Constants for wd-webservice.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Authentication required message.
        /// </summary>
        public const string AUTHENTICATION_REQUIRED = "Invalid Authentication";

        /// <summary>
        /// Login required message.
        /// </summary>
        public const string LOGIN_REQUIRED = "Invalid Authentication. Please add the Http-Authorization-Header to your call, with a Base64 encoded username:password combination like this -> Authorization: Basic username:password";

        /// <summary>
        /// Http authorization validation message.
        /// </summary>
        public const string HTTP_AUTHORIZATION_BASIC_INVALID = "Invalid Http-Authorization-Header found. Please use the Basic-scheme pattern, with a Base64 encoded username:password combination like this -> Authorization: Basic username:password";

        /// <summary>
        /// Plugin load error message.
        /// </summary>
        public const string PLUGIN_LOAD_ERROR = "Can not load prinemex-WebApi-PlugIns";

        /// <summary>
        /// Status code bad request message.
        /// </summary>
        public const string HTTP_STATUS_BAD_REQUEST_ERROR = "The request was refused by the server: insufficient parameters provided";

        /// <summary>
        /// Status code internal server error message.
        /// </summary>
        public const string HTTP_STATUS_INTERNAL_SERVER_ERROR = "Internal Server Error";

        /// <summary>
        /// Status code invalid multipart/form-data error message.
        /// </summary>
        public const string HTTP_MULTIPART_FORMDATA_ERROR = "This request is not properly formatted. Please provide multipart/form-data!";

        /// <summary>
        /// Status code invalid documentation about json flags.
        /// </summary>
        public const string DOCUMENTATION_JSON_FLAGS = "Flags can be combined via the use of comma-seperated values in JSON. For example.. \"Flags\": \"Value1, Value2\"";

        /// <summary>
        /// Status code not acceptable for unsupported content format.
        /// </summary>
        public const string HTTP_STATUS_NOT_ACCEPTABLE_ERROR = "The transferred parameters are not valid for the set parameter content type";

        /// <summary>
        /// Request header in which a reverse proxy passes the host the client asked for.
        /// </summary>
        public const string X_FORWARDED_HOST_KEY = "X-Forwarded-Host";

        /// <summary>
        /// Request header in which a reverse proxy passes the scheme (http or https) the client used.
        /// </summary>
        public const string X_FORWARDED_PROTO_KEY = "X-Forwarded-Proto";

        /// <summary>
        /// Separates the values of a forwarded header that went through several proxies; the first is the client's.
        /// </summary>
        public const char X_FORWARDED_SPLITTER = ',';

        /// <summary>
        /// Separates the scheme from the host in a URL.
        /// </summary>
        public const string HTTP_SUFFIX = "://";

        /// <summary>
        /// URL of the service from its scheme ({0}), host ({1}) and virtual path root without trailing slash ({2}).
        /// </summary>
        public const string HTTP_MESSAGE_FORMAT = "{0}://{1}{2}";

        /// <summary>
        /// The character trimmed from the end of a virtual path root.
        /// </summary>
        public const char TRIMEND_FORWARD_SLASH = '/';
    }
}
