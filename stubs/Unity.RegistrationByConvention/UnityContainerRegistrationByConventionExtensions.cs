// Stands in for the RegisterTypes extension method of the Unity.RegistrationByConvention package
// (registration by convention), which Unity 5.11.10 does not contain and no registry here serves.
using System;
using System.Collections.Generic;

namespace Unity.RegistrationByConvention
{
    /// <summary>Registration by convention on a Unity container.</summary>
    public static class UnityContainerRegistrationByConventionExtensions
    {
        /// <summary>
        /// Registers every class under each type that <paramref name="getFromTypes"/> gives for it, with the name
        /// <paramref name="getName"/> gives (transient lifetime). Classes without a mapping are not registered.
        /// </summary>
        public static IUnityContainer RegisterTypes(
            this IUnityContainer container,
            IEnumerable<Type> types,
            Func<Type, IEnumerable<Type>> getFromTypes,
            Func<Type, string> getName)
        {
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }
            if (types == null)
            {
                throw new ArgumentNullException(nameof(types));
            }
            if (getFromTypes == null)
            {
                throw new ArgumentNullException(nameof(getFromTypes));
            }

            foreach (var type in types)
            {
                var fromTypes = getFromTypes(type);
                if (fromTypes == null)
                {
                    continue;
                }

                var name = getName == null ? null : getName(type);
                foreach (var from in fromTypes)
                {
                    container.RegisterType(from, type, name);
                }
            }
            return container;
        }
    }
}
