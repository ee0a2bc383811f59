// Stands in for WithMappings of the Unity.RegistrationByConvention package (registration by convention),
// which Unity 5.11.10 does not contain and no registry here serves.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Unity.RegistrationByConvention
{
    /// <summary>Chooses the types a class is registered under.</summary>
    public static class WithMappings
    {
        /// <summary>The interfaces the class implements whose name is "I" followed by the class name.</summary>
        public static IEnumerable<Type> FromMatchingInterface(Type implementationType)
        {
            if (implementationType == null)
            {
                throw new ArgumentNullException(nameof(implementationType));
            }

            var wanted = "I" + implementationType.Name;
            var result = new List<Type>();
            foreach (var iface in implementationType.GetInterfaces())
            {
                if (!string.Equals(iface.Name, wanted, StringComparison.Ordinal))
                {
                    continue;
                }

                var from = iface;
                if (implementationType.IsGenericTypeDefinition && iface.IsGenericType)
                {
                    // an open class maps to the open interface only when it passes its own type parameters on unchanged
                    if (!iface.GetGenericArguments().SequenceEqual(implementationType.GetGenericArguments()))
                    {
                        continue;
                    }
                    from = iface.GetGenericTypeDefinition();
                }

                result.Add(from);
            }
            return result;
        }
    }
}
