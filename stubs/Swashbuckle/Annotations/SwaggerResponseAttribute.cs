// Stands in for Swashbuckle.Core's Swashbuckle.Swagger.Annotations.SwaggerResponseAttribute.
using System;
using System.Net;

namespace Swashbuckle.Swagger.Annotations
{
    /// <summary>Documents a response an action (or every action of a controller) can give.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerResponseAttribute : Attribute
    {
        /// <summary>Documents the response with <paramref name="statusCode"/>.</summary>
        public SwaggerResponseAttribute(HttpStatusCode statusCode, string description = null, Type type = null)
            : this((int)statusCode, description, type)
        {
        }

        /// <summary>Documents the response with <paramref name="statusCode"/>.</summary>
        public SwaggerResponseAttribute(int statusCode, string description = null, Type type = null)
        {
            StatusCode = statusCode;
            Description = description;
            Type = type;
        }

        /// <summary>The HTTP status code.</summary>
        public int StatusCode { get; private set; }

        /// <summary>The description of the response.</summary>
        public string Description { get; set; }

        /// <summary>The type of the response body (null if none given).</summary>
        public Type Type { get; set; }
    }
}
