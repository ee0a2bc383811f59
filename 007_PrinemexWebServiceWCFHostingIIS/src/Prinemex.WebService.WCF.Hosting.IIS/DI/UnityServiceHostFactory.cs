using System;
using System.ServiceModel;
using System.ServiceModel.Activation;


namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    /// <summary>
    /// Custom Factory for WCF that creates a Unity-injected ServiceHost.
    /// </summary>
    public class UnityServiceHostFactory : ServiceHostFactory
    {
        // Creates a UnityServiceHost
        /// <summary>
        /// Creates a custom ServiceHost based on the given service type.
        /// </summary>
        /// <param name="serviceType">Type of service to create.</param>
        /// <param name="baseAddresses">Addresses for the service.</param>
        /// <returns>New servicehost.</returns>
        protected override ServiceHost CreateServiceHost(Type serviceType,
                                                         Uri[] baseAddresses)
        {
            //uses the static container of ServiceInitialization
            return new UnityServiceHost(ServiceInitialization.Container, serviceType, baseAddresses);
        }

        /// <summary>
        /// Creates the ServiceHost for the service named in the .svc file (Mono's base implementation of this
        /// overload throws NotImplementedException).
        /// </summary>
        /// <param name="constructorString">The service type name (the Service attribute of the .svc file).</param>
        /// <param name="baseAddresses">Addresses for the service.</param>
        /// <returns>New servicehost.</returns>
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            // Resolving the name and then calling the Type overload gives both entry points the
            // same Unity host.
            return CreateServiceHost(ResolveServiceType(constructorString), baseAddresses);
        }

        /// <summary>
        /// Resolves a service type by its (assembly qualified or full) name in the loaded assemblies.
        /// </summary>
        /// <param name="typeName">The name of the service type.</param>
        /// <returns>The service type.</returns>
        internal static Type ResolveServiceType(string typeName)
        {
            // An empty or whitespace-only name throws ArgumentNullException, the same as null.
            if (string.IsNullOrWhiteSpace(typeName))
            {
                throw new ArgumentNullException("typeName");
            }
            // Whitespace around the .svc attribute value is accepted.
            typeName = typeName.Trim();
            // Without an assembly name, Type.GetType searches only the calling assembly and the
            // core library. Passing false makes it return null instead of throwing.
            var type = Type.GetType(typeName, false);
            if (type != null)
            {
                return type;
            }
            // A full name is then looked up in every loaded assembly, and the first match wins.
            // Assemblies not yet loaded are not searched.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName, false);
                if (type != null)
                {
                    return type;
                }
            }
            throw new InvalidOperationException(string.Format("The service type '{0}' could not be found.", typeName));
        }
    }
}
