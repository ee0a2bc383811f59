using System.Runtime.Serialization;

namespace Prinemex.WebService.WebAPI.PlugIns
{
    /// <summary>
    /// Represents a plug-in route settings.
    /// </summary>
    [DataContract]
    public class RouteSettings
    {
        /// <summary>
        /// Gets or sets the route name.
        /// </summary>
        /// <value>
        /// The route name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the route pattern.
        /// </summary>
        /// <value>
        /// The route pattern.
        /// </value>
        [DataMember]
        public string RouteTemplate { get; set; }

        /// <summary>
        /// Gets or sets the defaults.
        /// </summary>
        /// <value>
        /// The defaults.
        /// </value>
        [DataMember]
        public object Defaults { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the route allows anonymous access or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if anonymous access is allowed; otherwise, <c>false</c>.
        /// </value>
        public bool AllowAnonymous { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteSettings" /> class.
        /// </summary>
        public RouteSettings()
            : this(string.Empty, string.Empty, null, false)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteSettings" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="routeTemplate">The pattern.</param>
        /// <param name="defaults">The defaults.</param>
        public RouteSettings(string name, string routeTemplate, object defaults)
            : this(name, routeTemplate, defaults, false)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteSettings"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="routeTemplate">The pattern.</param>
        /// <param name="defaults">The defaults.</param>
        /// <param name="allowAnonymous">
        /// if set to <c>true</c> [allow anonymous] then anonymous calls to the route are allowed; otherwise, <c>false</c>.
        /// </param>
        public RouteSettings(string name, string routeTemplate, object defaults, bool allowAnonymous)
        {
            // Used by MapHttpRoute as the route name, so it must be unique among all routes.
            Name = name;
            // Appended directly to Global.UrlPrefix when the route is mapped.
            RouteTemplate = routeTemplate;
            // Passed to MapHttpRoute as route defaults, for example an anonymous object of
            // parameter values.
            Defaults = defaults;
            // Both shorter constructors pass false, so routes are protected unless a caller opts
            // in; this property has no DataMember, so a deserialized instance always holds false.
            AllowAnonymous = allowAnonymous;
        }
    }
}
