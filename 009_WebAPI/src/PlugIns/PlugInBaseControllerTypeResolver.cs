using System;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Prinemex.WebService.WebAPI.Controllers;

namespace Prinemex.WebService.WebAPI.PlugIns
{
    /// <summary>
    /// Represents the controller resolver which scans for controllers within inherited classes of <see cref="BaseController"/>.
    /// </summary>
    public class PlugInBaseControllerTypeResolver : DefaultHttpControllerTypeResolver
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInBaseControllerTypeResolver"/> class.
        /// </summary>
        public PlugInBaseControllerTypeResolver()
            : base(new Predicate<Type>(IsValidController))
        {
        }

        /// <summary>
        /// Determines whether a given type is a WebAPI controller.
        /// </summary>
        /// <param name="t">The type to examine.</param>
        /// <returns>True when t is a WebAPI controller type, otherwise false.</returns>
        internal static bool IsValidController(Type t)
        {
            // Called for every type of every resolved assembly, plug-ins included.
            if (t == null)
            {
                throw new ArgumentNullException("t");
            }

            // No "Controller" name suffix is required: any public, concrete class deriving from
            // BaseController qualifies, which admits plug-in controllers.
            return typeof(BaseController).IsAssignableFrom(t)
                && t.IsClass
                && t.IsVisible
                && !t.IsAbstract;
        }
    }
}
