// Stands in for Swashbuckle.Core's Swashbuckle.Application.InfoBuilder (SingleApiVersion(...).Description(...)).
using Swashbuckle.Swagger;

namespace Swashbuckle.Application
{
    /// <summary>Records the version information of the API.</summary>
    public class InfoBuilder
    {
        private string _description;

        /// <summary>Creates the version information with its version and title.</summary>
        public InfoBuilder(string version, string title)
        {
            Version = version;
            Title = title;
        }

        /// <summary>The API version.</summary>
        public string Version { get; private set; }

        /// <summary>The API title.</summary>
        public string Title { get; private set; }

        /// <summary>Records the description.</summary>
        public InfoBuilder Description(string description)
        {
            _description = description;
            return this;
        }

        /// <summary>The recorded information as a Swagger <see cref="Info"/>.</summary>
        public Info Build()
        {
            return new Info { version = Version, title = Title, description = _description };
        }
    }
}
