// Stands in for the Swashbuckle.Examples package: IExamplesProvider, [SwaggerRequestExample] and [SwaggerResponseExample].
using System;
using System.Net;

namespace Swashbuckle.Examples
{
    /// <summary>Gives an example object for a request or response body.</summary>
    public interface IExamplesProvider
    {
        /// <summary>The example object.</summary>
        object GetExamples();
    }

    /// <summary>Names the <see cref="IExamplesProvider"/> of an action's request body of type <see cref="RequestType"/>.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerRequestExampleAttribute : Attribute
    {
        /// <summary>Names the examples provider for request bodies of <paramref name="requestType"/>.</summary>
        public SwaggerRequestExampleAttribute(Type requestType, Type examplesProviderType)
        {
            RequestType = requestType;
            ExamplesProviderType = examplesProviderType;
        }

        /// <summary>The type of the request body.</summary>
        public Type RequestType { get; private set; }

        /// <summary>The type implementing <see cref="IExamplesProvider"/>.</summary>
        public Type ExamplesProviderType { get; private set; }
    }

    /// <summary>Names the <see cref="IExamplesProvider"/> of an action's response with status <see cref="StatusCode"/>.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerResponseExampleAttribute : Attribute
    {
        /// <summary>Names the examples provider for the response with <paramref name="statusCode"/>.</summary>
        public SwaggerResponseExampleAttribute(HttpStatusCode statusCode, Type examplesProviderType)
        {
            StatusCode = statusCode;
            ExamplesProviderType = examplesProviderType;
        }

        /// <summary>The HTTP status code of the response.</summary>
        public HttpStatusCode StatusCode { get; private set; }

        /// <summary>The type implementing <see cref="IExamplesProvider"/>.</summary>
        public Type ExamplesProviderType { get; private set; }
    }
}
